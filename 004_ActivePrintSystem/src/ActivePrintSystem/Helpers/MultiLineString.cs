/*
 * Joins a list of strings either one per line or back to back, with no separator.
 */
using System;
using System.Text;

namespace ActivePrintSystem.Helpers
{
    /// <summary>
    /// Helpful class used to construct multiline strings
    /// </summary>
    class MultiLineString
    {
        public static string Convert(params string[] strings)
        {
            string ret_val = "";
            using (System.IO.StringWriter w = new System.IO.StringWriter())
            {
                foreach (string s in strings)
                {
                    // Empty and non-empty strings alike each end with the platform newline, so
                    // Convert("a", "", "b") yields "a", a blank line and "b", each terminated.
                    if (s == String.Empty)
                        w.WriteLine();
                    else
                        w.WriteLine(s);
                }
                w.Flush();
                ret_val = w.GetStringBuilder().ToString();
            }
            return ret_val;
        }

        /// <summary>
        /// Concatenates in order; null entries add nothing, and no arguments give an empty string.
        /// </summary>
        public static string ConvertToOneLine(params string[] strings)
        {
            System.Text.StringBuilder build = new StringBuilder();
            foreach (string s in strings)
            {
                build.Append(s);
            }
            return build.ToString();
        }
    }
}
