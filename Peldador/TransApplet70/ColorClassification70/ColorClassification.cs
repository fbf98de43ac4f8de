using System;
using System.Windows.Forms;

namespace Peldador.TransApplet70.ColorClassification70
{
	/// <summary>
	/// Colour classification of an image: its 112-int attribute template and its colour type,
	/// 1 black and white, 2 grey, 3 two-colour, 4 two-colour bled, 5 colour, 6 colour bled.
	/// </summary>
	public class ColorClassification
	{
		private MessageWindow msg;
		private ImageColorAttributes attributes;
		private ImageColor imageColor;

		public ColorClassification(RichTextBox display1)
		{
			msg = new MessageWindow(display1);
			attributes = new ImageColorAttributes(this);
			imageColor = new ImageColor();
		}

		/// <summary>
		/// The 112 attributes of an image given the channels of its pixels.
		/// </summary>
		public int[] getTemplate(int[] r, int[] g, int[] b)
		{
			attributes.setData(r, g, b);
			return attributes.getTemplate();
		}

		/// <summary>
		/// Colour type 1..6 of a template made by getTemplate.
		/// </summary>
		public int getColorType(int[] template)
		{
			return imageColor.getColor(template, 0, 0);
		}

		public void appendText(string s)
		{
			msg.appendText(s);
		}
	}
}
