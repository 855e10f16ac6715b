using System;
using System.IO;
using System.Threading;
using ActivePrintSystem.Helpers;

namespace ActivePrintSystem.ActivePrintCore
{
    /// <summary>
    /// Prints what a transport delivered: a whole queue on its own thread, each job from a
    /// temporary copy of its buffer.
    /// </summary>
    internal class QueuePrinting
    {
        // Jobs print one at a time: PrintingCore chooses the printer by changing the default.
        private static readonly object _printing = new object();

        /// <summary>
        /// Prints every job of the queue, in order, on a new STA thread, so the transport that
        /// delivered the queue is not held up.
        /// </summary>
        public static void LaunchPrintingThread(PrintQueueClass queue)
        {
            Thread t = new Thread(PrintQueue);
            t.SetApartmentState(ApartmentState.STA);
            t.Start(queue);
        }

        private static void PrintQueue(object data)
        {
            foreach (PrintQueueClass.PrintJobClass job in ((PrintQueueClass)data).PrintJobs)
            {
                job.PrintMe();
            }
        }

        /// <summary>
        /// Writes the buffer to a file named after the job in a new temporary folder, converts a
        /// device format first where ActiveSync says so, prints it with the job's settings and
        /// removes the folder. Errors are logged, never thrown, so one failing job does not stop
        /// the others.
        /// </summary>
        public static void PrintFile(PrintQueueClass.PrintJobClass job)
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            try
            {
                Directory.CreateDirectory(dir);
                string file = Path.Combine(dir, Path.GetFileName(job.FileName));
                File.WriteAllBytes(file, job.Buffer);

                if (PrintingCore.ActiveSyncConversion.ShouldConvert(file))
                    file = PrintingCore.ActiveSyncConversion.ConvertFile(file, dir);

                lock (_printing)
                    PrintingCore.PrintWithSettings(file, job);
                LoggingClass.LogEvent("Printed " + job.FileName);
            }
            catch (Exception ex)
            {
                LoggingClass.ShowError(ex);
            }
            finally
            {
                try
                {
                    Directory.Delete(dir, true);
                }
                catch (Exception ex)
                {
                    ex.ToString();
                }
            }
        }
    }
}
