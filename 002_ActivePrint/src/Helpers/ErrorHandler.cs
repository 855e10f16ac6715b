/*
 * Reports an exception to the user in a message box and appends the same report to errorfile.html
 * in the application's startup folder.
 */
using System;
using OpenNETCF.Windows.Forms;
using System.IO;
using System.Windows.Forms;

namespace ActivePrint.Helpers
{
    internal class ErrorHandler
    {
        /// <summary>
        /// Builds the report (message, type, and full ToString between dashed lines) and shows it
        /// through MessageBoxError. It then hands the text to the private string overload, which
        /// writes it to disk and returns it to the caller.
        /// </summary>
        public static string ShowError(Exception ex)
        {
            using (StringWriter sw = new StringWriter())
            {
                sw.WriteLine("Exception: {0}", ex.Message);
                sw.WriteLine("Type: {0}", ex.GetType().ToString());
                sw.WriteLine("-------------------");
                sw.WriteLine(ex.ToString());
                sw.WriteLine("-------------------");
                sw.Flush();
                MessageBoxError(ex);
                return ErrorHandler.ShowError(sw.GetStringBuilder().ToString());
            }
        }

        private static void MessageBoxError(Exception ex)
        {
            using (StringWriter sw = new StringWriter())
            {
                sw.WriteLine("Exception: {0}", ex.Message);
                sw.WriteLine("Type: {0}", ex.GetType().ToString());
                sw.WriteLine("-------------------");
                sw.WriteLine(ex.ToString());
                sw.WriteLine("-------------------");
                sw.Flush();
                MessageBox.Show(sw.GetStringBuilder().ToString());
            }
        }

        private static string ShowError(string msg)
        {
            // The true argument opens the file for appending, so reports accumulate across errors
            // rather than overwriting each other.
            using (StreamWriter sw = new StreamWriter(Path.Combine(ApplicationEx.StartupPath, "errorfile.html"), true))
            {
                sw.WriteLine(msg);
                sw.Flush();
                return msg;
            }
        }
    }
}
