// Stand-in for OpenNETCF's Clipboard (mobile library, not served): hands on to the desktop
// System.Windows.Forms.Clipboard.
using System.Drawing;

namespace OpenNETCF.Windows.Forms
{
	public static class Clipboard
	{
		public static bool ContainsText()
		{
			return System.Windows.Forms.Clipboard.ContainsText();
		}

		public static string GetText()
		{
			return System.Windows.Forms.Clipboard.GetText();
		}

		public static bool ContainsImage()
		{
			return System.Windows.Forms.Clipboard.ContainsImage();
		}

		public static Bitmap GetImage()
		{
			return new Bitmap(System.Windows.Forms.Clipboard.GetImage());
		}
	}
}
