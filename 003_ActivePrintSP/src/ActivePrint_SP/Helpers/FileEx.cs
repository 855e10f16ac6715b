namespace ActivePrint_SP.Helpers
{
    using System;
    using System.IO;

    /// <summary>
    /// Whole-file reads and writes, which the compact framework's File class lacks.
    /// </summary>
    internal class FileEx
    {
        public static byte[] ReadAllBytes(string path)
        {
            return File.ReadAllBytes(path);
        }

        /// <summary>
        /// Creates the file, or replaces what it holds.
        /// </summary>
        public static void WriteAllBytes(string path, byte[] data)
        {
            File.WriteAllBytes(path, data);
        }
    }
}
