/*
 * Hands print jobs to a dialog that exports them to a storage card. Each SendOneFile overload ends
 * in SendMultipleFiles by wrapping the job in a new one-job queue. SendMultipleFiles shows the
 * export form modally, disposes it, and returns Success once the form closes.
 */
using ActivePrint.Transports.APToGo.Forms;
using ActivePrint.ActivePrintCore;
using ActivePrint.Transports.APToGo.Internals;
using System.IO;

namespace ActivePrint.Transports.APToGo
{
	class APToGoTransport : TransportClass
    {
        public static APToGoTransport Default
        {
          // Each read builds a new instance; the transport holds no state between calls.
          get { return new APToGoTransport(); }
        }

        private APToGoTransport()
        {
        }

        public override TransportResult SendOneFile(string filename, byte[] data)
        {
          // The extension that Path.GetExtension returns, leading dot included, becomes the job's
          // icon extension.
          return SendOneFile(filename, Path.GetExtension(filename), data);
        }

        public override TransportResult SendOneFile(PrintQueueClass.PrintJobClass pjc)
        {
          // A fresh queue, so the export holds only this one job and not any stored queue.
          PrintQueueClass pqc = new PrintQueueClass();
          pqc.PrintJobs.Add(pjc);
          return SendMultipleFiles(pqc);
        }

        public override TransportResult SendOneFile(string filename, string iconextension, byte[] data)
        {
          PrintQueueClass.PrintJobClass pjc = PrintQueueClass.PrintJobClass.QuickCreate(filename, data);
          pjc.IconExtension = iconextension;
          return SendOneFile(pjc);
        }

        public override TransportResult SendMultipleFiles(PrintQueueClass pqc)
        {
            APToGoForm tgf = new APToGoForm(pqc);
            // Blocks until the user closes the form, whether or not anything was exported.
            tgf.ShowDialog();
            tgf.Dispose();

            return TransportResult.Success;
        }

        public bool APToGoInstalled
        {
          get { return APToGoInternals.APToGoInstalled; }
        }
    }
}
