namespace ActivePrint_SP.Helpers
{
    using System;
    using System.Diagnostics;

    /// <summary>
    /// Starts a program, or opens a document or web address with the program the shell gives it.
    /// </summary>
    internal class ProcessEx
    {
        public static void Execute(string path)
        {
            Process.Start(path);
        }
    }
}
