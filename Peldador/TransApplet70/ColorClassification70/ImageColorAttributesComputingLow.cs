namespace Peldador.TransApplet70.ColorClassification70
{
	/// <summary>
	/// Held by ImageColorAttributesComputing; it computes nothing that the template reads.
	/// </summary>
	internal class ImageColorAttributesComputingLow
	{
		public ImageColorAttributesComputingLow()
		{
		}
	}
}
