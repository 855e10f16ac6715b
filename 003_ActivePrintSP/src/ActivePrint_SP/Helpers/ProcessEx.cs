namespace ActivePrint_SP.Helpers
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics;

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
            catch (Win32Exception ex)
            {
                // Mono's shell execute finds no handler for a web address here; hand it to the
                // desktop's opener, which is what it would call.
                ex.ToString();
                ProcessStartInfo info = new ProcessStartInfo("xdg-open", "\"" + path + "\"");
                info.UseShellExecute = false;
                Process.Start(info);
            }
        }
    }
}
