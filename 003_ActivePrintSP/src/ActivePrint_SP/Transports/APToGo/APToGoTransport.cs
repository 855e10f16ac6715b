/*
 * Hands print jobs to the APToGoForm dialog, which writes the whole queue to a storage card. Each
 * single-file overload leads into SendOneFile(PrintJobClass). That overload wraps the job in a new
 * one-job queue and passes it to SendMultipleFiles.
 */
using System;
using ActivePrint_SP.ActivePrintCore;
using ActivePrint_SP.Transports.APToGo.Internals;
using System.IO;
using ActivePrint_SP.Transports.APToGo.Forms;

namespace ActivePrint_SP.Transports.APToGo
{
  class APToGoTransport : TransportClass
  {
    public static APToGoTransport Default
    {
      // Builds a new instance on each access rather than sharing one.
      get { return new APToGoTransport(); }
    }

    private APToGoTransport()
      : base()
    { }

    public override TransportResult SendOneFile(String filename, byte[] data)
    {
      // Path.GetExtension keeps the dot, so "memo.doc" is sent with icon extension ".doc".
      return SendOneFile(filename, Path.GetExtension(filename), data);
    }
    public override TransportResult SendOneFile(PrintQueueClass.PrintJobClass pjc)
    {
      PrintQueueClass pqc = new PrintQueueClass();
      pqc.PrintJobs.Add(pjc);
      return SendMultipleFiles(pqc);
    }
    public override TransportResult SendOneFile(String filename, String iconextension, byte[] data)
    {
      PrintQueueClass.PrintJobClass pjc = PrintQueueClass.PrintJobClass.QuickCreate(filename, data);
      pjc.IconExtension = iconextension;
      return SendOneFile(pjc);
    }
    public override TransportResult SendMultipleFiles(PrintQueueClass pqc)
    {
      APToGoForm apForm = new APToGoForm(pqc);
      // Blocks until the dialog closes; Success is returned however it was closed.
      apForm.ShowDialog();
      apForm.Dispose();
      return TransportResult.Success;
    }

    public bool APToGoInstalled
    {
      get { return APToGoInternals.APToGoInstalled; }
    }
  }
}
