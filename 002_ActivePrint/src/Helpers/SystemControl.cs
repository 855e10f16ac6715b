// Stand-in for the device's soft keyboard (SIP) control: the desktop has no soft keyboard, so
// there is nothing to show or hide.
namespace ActivePrint.Helpers
{
	internal class SystemControl
	{
		public static bool SIPEnabled
		{
			set { }
		}
	}
}
