using System;
namespace Peldador.VideoFinder70
{
	/// <summary>
	/// Check allow file types.
	/// </summary>
	public class VideoFileFormats
	{
		public VideoFileFormats()
		{
		}

		/**
		 * Check if the file format is acceptable.
		 * @return true if file is one of the types; false otherwise.
		 */
		public bool checkVideoFormats(String sFile)
		{
			// The accepted types are the extensions listed in isAVIFile, compared without regard
			// to case.
			return isAVIFile(sFile);
		}

		/**
		 * Check if the file format is acceptable.
		 * @return true if file is one of the supported video types; false otherwise.
		 */
		private bool isAVIFile(String sFile)
		{
			// Only the end of the name is checked, so for example "clip.mpeg" and "A.WMV" pass,
			// while a null name throws.
			String s = sFile.ToUpper();

			bool bValue = s.EndsWith(".AVI") 
				|| s.EndsWith(".MPG") 
				|| s.EndsWith(".WMA")
				|| s.EndsWith(".MOV")
				|| s.EndsWith(".MPEG")
				|| s.EndsWith(".WMV")
				;

			return bValue;
		}
	}
}
