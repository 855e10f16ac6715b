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
                Process.Start(address);
            }
            catch (Exception ex)
            {
                LoggingClass.ShowError(ex);
            }
        }
    }
}
