namespace ActivePrint_SP.Helpers
{
    using System;
    using System.IO;
    using System.Windows.Forms;

    using OpenNETCF.Windows.Forms;

    internal class ErrorHandler
    {
        ///
        /// Returns error information in the form of an html string
        ///
        public static string ShowError(System.Exception ex)
        {
            using (StringWriter sw = new StringWriter())
            {
                //Build the error page
                sw.WriteLine("Exception: {0}", ex.Message);
                sw.WriteLine("Type: {0}", ex.GetType().ToString());
                sw.WriteLine("-------------------");
                sw.WriteLine(ex.ToString());
                sw.WriteLine("-------------------");
                sw.Flush();

                ErrorHandler.MessageBoxError(ex);

                return ErrorHandler.ShowError(sw.GetStringBuilder().ToString());
            }
        }

        private static void MessageBoxError(System.Exception ex)
        {

            using (StringWriter sw = new StringWriter())
            {
                //Build the error page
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
            //Write to a text file - Try to get the write to the root of the application so we can find the file easier
            using (System.IO.StreamWriter sw = new System.IO.StreamWriter(System.IO.Path.Combine(ApplicationEx.StartupPath, "errorfile.html"), true))
            {
                sw.WriteLine(msg);
                sw.Flush();
                return msg;
            }
        }
    }
}
