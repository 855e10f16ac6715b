using System;
using System.Text;
using System.IO;
using System.Windows.Forms;
using System.Diagnostics;

namespace ActivePrintSystem.Helpers
{
    internal class LoggingClass
    {
        #region Custom Properties

        private static string LogName
        {
            get { return "PRIVOMEXActivePrint System Log"; }
        }

        private static string LogSource
        {
            get { return "PRIVOMEX ActivePrint System"; }
        }

        /// <summary>
        /// Per-user data folder, so each Windows user has a separate fallback log.
        /// </summary>
        private static string LogFilePath
        {
            get
            {
                return Path.Combine(Application.UserAppDataPath, "LogFile.csv");
            }
        }

        #endregion

        #region Static Methods

        /// <summary>
        /// Writes an entry to the event log, using the logging strings created above.
        /// If unable to access the event log, writes to flat file log.
        /// </summary>
        /// <param name="description">Description for the log.</param>
        public static void LogEvent(string description)
        {
            // Any failure to open or write the event log sends the entry to the CSV file instead,
            // so callers never see an exception from logging.
            try
            {
                EventLog EL = new EventLog(LogName, Environment.MachineName, LogSource);
                EL.WriteEntry(description, System.Diagnostics.EventLogEntryType.Information);
                EL.Close();
            }
            catch (Exception ex)
            {
                ex.ToString();
                LogEvent_Alternate(description);
            }
        }

        /// <summary>
        /// Show an error message; utilizes the exception ToString method.
        /// </summary>
        /// <param name="ex">Exception object instance.</param>
        public static void ShowError(Exception ex)
        {
            ShowError(MultiLineString.Convert(new string[] { ex.Message, "---------------------------", ex.ToString() }));
        }

        /// <summary>
        /// Shows an error message in the event logger or a flat file if unable.
        /// </summary>
        /// <param name="msg">Message to report.</param>
        public static void ShowError(string msg)
        {
            // Same fallback as LogEvent, with the entry marked as an error.
            try
            {
                EventLog EL = new EventLog(LogName, Environment.MachineName, LogSource);
                EL.WriteEntry(msg, System.Diagnostics.EventLogEntryType.Error);
                EL.Close();
            }
            catch (Exception ex)
            {
                ex.ToString();
                ShowError_Alternate(msg);
            }
        }

        /// <summary>
        /// Exports the log data as a CSV file if possible.
        /// </summary>
        /// <returns>String as a CSV data.</returns>
        public static string ExportLogData()
        {
            try
            {
                using (StringWriter sw = new StringWriter())
                {
                    EventLog el = new EventLog(LogName, Environment.MachineName, LogSource);
                    // Columns here are type, then local time, then quoted message. The file
                    // fallback writes UTC time first and leaves the text unquoted, so the two
                    // exports differ in layout.
                    foreach (EventLogEntry entry in el.Entries)
                    {
                        DateTime dt = entry.TimeGenerated;
                        string type = entry.EntryType.ToString();
                        string message = entry.Message;
                        sw.WriteLine("{0},{1},\"{2}\"", type, dt.ToString(), message.Replace("\"", "\"\""));
                    }
                    el.Close();

                    sw.Flush();
                    return sw.GetStringBuilder().ToString();
                }
            }
            catch (Exception ex)
            {
                ex.ToString();
                // Any event-log failure returns the file contents instead.
                return ExportLogData_Alternate();
            }
        }

        private static string ExportLogData_Alternate()
        {
            try
            {
                // Returns empty when the file is missing or unreadable.
                return File.ReadAllText(LogFilePath);
            }
            catch (Exception ex)
            {
                ex.ToString();
                return string.Empty;
            }
        }

        private static void LogEvent_Alternate(string description)
        {
            try
            {
                // Opens in append mode so earlier entries are kept. Failures are swallowed.
                using (StreamWriter sw = new StreamWriter(LogFilePath, true))
                {
                    sw.WriteLine(ConvertEventToCSV(description, false));
                    sw.Flush();
                }
            }
            catch (Exception ex)
            {
                ex.ToString();
                //Don't want to show an error here as it may be possible that the system can't write anywhere!
            }
        }

        private static void ShowError_Alternate(string msg)
        {
            try
            {
                using (StreamWriter sw = new StreamWriter(LogFilePath, true))
                {
                    sw.WriteLine(ConvertEventToCSV(msg, true));
                    sw.Flush();
                }
            }
            catch (Exception ex)
            {
                ex.ToString();
                //Don't want to show an error here as it may be possible that the system can't write anywhere!
            }
        }

        /// <summary>
        /// The description is not quoted, so commas in it produce extra columns. The time is UTC,
        /// formatted with the current culture.
        /// </summary>
        private static string ConvertEventToCSV(string descrip, bool iserror)
        {
            StringBuilder sb = new StringBuilder();
            if (iserror)
            {
                sb.AppendFormat("{0},Error,{1}", DateTime.UtcNow.ToString(), descrip);
            }
            else 
            {
                sb.AppendFormat("{0},Information,{1}", DateTime.UtcNow.ToString(), descrip);
            }
            return sb.ToString();
        }

        #endregion

    }
}
