/*
 * Sends print jobs over the network. Each single-file overload builds a print job, and each path
 * ends in SendMultipleFiles, which hands the queue to a modal wireless send form.
 */
using System;
using ActivePrint.Transports;

namespace ActivePrint.Transports.Network
{
    class NetworkTransport : TransportClass
    {
        public static NetworkTransport Default { get { return new NetworkTransport(); } }
        private NetworkTransport() { }
        public override ActivePrint.Transports.TransportResult SendOneFile(string filename, byte[] data)
        {
            // The icon extension comes from the name and includes the dot, e.g. "report.doc" gives
            // ".doc". A name without an extension gives an empty string.
            return this.SendOneFile(filename, System.IO.Path.GetExtension(filename), data);
        }
        public override ActivePrint.Transports.TransportResult SendOneFile(ActivePrint.ActivePrintCore.PrintQueueClass.PrintJobClass pjc)
        {
            ActivePrint.ActivePrintCore.PrintQueueClass pqc = new ActivePrint.ActivePrintCore.PrintQueueClass();
            // The job is wrapped in a one-job queue so that single files use the same send path as
            // whole queues.
            pqc.PrintJobs.Add(pjc);
            return this.SendMultipleFiles(pqc);
        }
        public override ActivePrint.Transports.TransportResult SendOneFile(string filename, string iconextension, byte[] data)
        {
            ActivePrint.ActivePrintCore.PrintQueueClass.PrintJobClass pj = new ActivePrint.ActivePrintCore.PrintQueueClass.PrintJobClass();
            pj.FileName = filename;
            pj.IconExtension = iconextension;
            pj.Buffer = data;
            return this.SendOneFile(pj);
        }
        public override ActivePrint.Transports.TransportResult SendMultipleFiles(ActivePrint.ActivePrintCore.PrintQueueClass pqc)
        {
            ActivePrint.Transports.Network.Forms.WirelessSendForm f = new ActivePrint.Transports.Network.Forms.WirelessSendForm(pqc);
            f.ShowDialog();
            // Success is returned once the form closes, whatever happened inside it, so callers
            // cannot tell a failed send from a sent one.
            return TransportResult.Success;
        }
    }
}
