/*
 * Base contract for the ways print jobs leave the device: three overloads send a single job and
 * one sends a whole queue, each returning a TransportResult. A static helper wraps one file in a
 * new one-job queue.
 */
using ActivePrint.ActivePrintCore;

namespace ActivePrint.Transports
{
    abstract class TransportClass
    {
        public static ActivePrint.ActivePrintCore.PrintQueueClass ConvertOneToPrintQueueClass(string filename, byte[] data)
        {
          ActivePrint.ActivePrintCore.PrintQueueClass pqc = new ActivePrint.ActivePrintCore.PrintQueueClass();
          pqc.PrintJobs.Add(ActivePrint.ActivePrintCore.PrintQueueClass.PrintJobClass.QuickCreate(filename, data));
          return pqc;
        }

        /// <summary>
        /// The transports here derive the icon extension from the file name and pass it on to the
        /// three-argument overload.
        /// </summary>
        public abstract TransportResult SendOneFile(string filename, byte[] data);
        public abstract TransportResult SendOneFile(PrintQueueClass.PrintJobClass pjc);
        public abstract TransportResult SendOneFile(string filename, string iconextension, byte[] data);
        public abstract TransportResult SendMultipleFiles(PrintQueueClass pqc);
    }
}
