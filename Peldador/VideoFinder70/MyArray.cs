/*
 * Holds up to 20000 strings in insertion order: setElement appends at the count, undo drops the
 * last one and clear resets the count without erasing slots.
 */
namespace Peldador.VideoFinder70
{

	public class MyArray
	{
		private int N;
		public bool isFull()
		{
			return N >= 20000;
		}


		private string[] a = new string[20000];
		public MyArray()
		{
			N = 0;
		}
		public string getElement(int i)
		{
			if (i >= 0 && i < a.Length)
			{
				return a[i];
			}
			else
			{
				return "";
			}
		}
		public int getLimit()
		{
			return N;
		}
		public void setElement(string i)
		{
			// Precondition: isFull is false, else index 20000 throws.
			a[N] = i;
			N++;
		}
		public void undo()
		{
			if (N > 0)
			{
				N--;
			}
		}
		public void clear()
		{
			N = 0;
		}
		public int find(string sKey)
		{
			for (int i = 0; i < N; i++)
			{
				if( sKey.Equals( a[i] ) )
					return i;
			}

			return -1;

		} // end find
		
		public int getN()
		{
			return N;
		}

	} // end class
}
