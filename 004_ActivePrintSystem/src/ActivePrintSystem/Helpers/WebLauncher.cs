using System;
using System.Diagnostics;

namespace ActivePrintSystem.Helpers
{
    /// <summary>
    /// Opens an address (or a program path) with the shell, i.e. in the user's web browser.
    /// </summary>
    internal class WebLauncher
    {
        public static void LaunchWebAddress(string address)
        {
            try
            {
                try
                {
                    Process.Start(address);
                }
                catch (System.ComponentModel.Win32Exception ex)
                {
                    // Mono's shell execute finds no handler for an address here; hand it to the
                    // desktop's opener, which is what Mono would call.
                    ex.ToString();
                    Process.Start(new ProcessStartInfo("xdg-open", "\"" + address + "\"") { UseShellExecute = false });
                }
            }
            catch (Exception ex)
            {
                LoggingClass.ShowError(ex);
            }
        }
    }
}
