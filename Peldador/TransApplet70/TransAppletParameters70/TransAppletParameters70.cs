using System;
using System.Windows.Forms;

namespace Peldador.TransApplet70.TransAppletParameters70
{
	/// <summary>
	/// One batch parameter set: the signature filter index, the match threshold and whether the
	/// match score is relative (1) or absolute (0).
	/// </summary>
	public class TransAppletParameters70
	{
		int signatureFilter = 0;
		int threshold = 0;
		int useRelativeScore = 0;

		public TransAppletParameters70()
		{
		}

		/// <summary>
		/// Sets the parameter of that name from an integer string; false for another name or value.
		/// </summary>
		internal bool setParameter(string name, string value)
		{
			int x;
			if (!int.TryParse(value, out x)) return false;
			switch (name)
			{
				case "signatureFilter": signatureFilter = x; return true;
				case "threshold": threshold = x; return true;
				case "useRelativeScore": useRelativeScore = x; return true;
			}
			return false;
		}

		/// <summary>
		/// Sets the signature filter, then the threshold and score type of the matching engine;
		/// false with a message, and nothing set, when the signature filter refuses the index.
		/// </summary>
		internal bool applyTo(ImageSignatureFilter70.ImageSignatureFilter sf, MatchingEngine70.MatchingEngine me, RichTextBox display)
		{
			if (!sf.setSignatureFilter(signatureFilter))
			{
				display.AppendText("Signature filter " + signatureFilter + " is refused.\n");
				return false;
			}
			me.setThreshold(threshold);
			me.setUseRelativeScore(useRelativeScore);
			return true;
		}

		public string toString()
		{
			return "signatureFilter=" + signatureFilter + "\nthreshold=" + threshold
				+ "\nuseRelativeScore=" + useRelativeScore + "\n";
		}
	}
}
