// Stand-in for OpenNETCF's ApplicationEx (mobile library, not served): hands on to the desktop
// System.Windows.Forms.Application.
namespace OpenNETCF.Windows.Forms
{
	public static class ApplicationEx
	{
		/// <summary>
		/// The folder of the running program.
		/// </summary>
		public static string StartupPath
		{
			get { return System.Windows.Forms.Application.StartupPath; }
		}
	}
}
