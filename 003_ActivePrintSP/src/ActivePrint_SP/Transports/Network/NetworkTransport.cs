/*
 * Funnels every send overload into one path: file data becomes a print job, the job goes into a
 * fresh queue, and the queue is handed to a modal send form.
 */
using System;
using ActivePrint_SP.Transports;

namespace ActivePrint_SP.Transports.Network
{
    class NetworkTransport : TransportClass
    {
        /// <summary>
        /// Each read builds a new instance; the private constructor leaves this as the only way to
        /// get one.
        /// </summary>
        public static NetworkTransport Default { get { return new NetworkTransport(); } }
        private NetworkTransport() { }
        public override ActivePrint_SP.Transports.TransportResult SendOneFile(string filename, byte[] data)
        {
            // The icon extension comes from the file name, so "report.pdf" gives ".pdf", dot
            // included.
            return this.SendOneFile(filename, System.IO.Path.GetExtension(filename), data);
        }
        public override ActivePrint_SP.Transports.TransportResult SendOneFile(ActivePrint_SP.ActivePrintCore.PrintQueueClass.PrintJobClass pjc)
        {
            ActivePrint_SP.ActivePrintCore.PrintQueueClass pqc = new ActivePrint_SP.ActivePrintCore.PrintQueueClass();
            // The new queue holds only this one job.
            pqc.PrintJobs.Add(pjc);
            return this.SendMultipleFiles(pqc);
        }
        public override ActivePrint_SP.Transports.TransportResult SendOneFile(string filename, string iconextension, byte[] data)
        {
            ActivePrint_SP.ActivePrintCore.PrintQueueClass.PrintJobClass pj = new ActivePrint_SP.ActivePrintCore.PrintQueueClass.PrintJobClass();
            pj.FileName = filename;
            pj.IconExtension = iconextension;
            pj.Buffer = data;
            return this.SendOneFile(pj);
        }
        public override ActivePrint_SP.Transports.TransportResult SendMultipleFiles(ActivePrint_SP.ActivePrintCore.PrintQueueClass pqc)
        {
            // ShowDialog blocks until the form closes; Dispose then frees it.
            ActivePrint_SP.Transports.Network.Forms.WirelessSendForm f = new ActivePrint_SP.Transports.Network.Forms.WirelessSendForm(pqc);
            f.ShowDialog();
            f.Dispose();
            return TransportResult.Success;
        }
    }
}
