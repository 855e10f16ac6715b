using System.Diagnostics;

namespace ActivePrint.Helpers
{
	/// <summary>
	/// Starts a program, or opens a document or web address with the program the shell gives it.
	/// </summary>
	internal class ProcessEx
	{
		public static void Execute(string path)
		{
			try
			{
				Process.Start(path);
			}
			catch (System.ComponentModel.Win32Exception ex)
			{
				// Mono's shell execute finds no handler for an address here; hand it to the
				// desktop's opener, which is what Mono would call.
				ex.ToString();
				Process.Start(new ProcessStartInfo("xdg-open", "\"" + path + "\"") { UseShellExecute = false });
			}
		}
	}
}
