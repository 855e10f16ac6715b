/*
 * Declares the send operations a concrete transport must implement, in one-file and whole-queue
 * forms, plus a helper that wraps one file in a new queue.
 */
using System;
using System.Windows.Forms;
using OpenNETCF;
using ActivePrint_SP.ActivePrintCore;

namespace ActivePrint_SP.Transports
{
  abstract class TransportClass
  {
    public abstract TransportResult SendOneFile(String filename, byte[] data);
    public abstract TransportResult SendOneFile(PrintQueueClass.PrintJobClass pjc);
    public abstract TransportResult SendOneFile(String filename, String iconextension, byte[] data);
    public abstract TransportResult SendMultipleFiles(PrintQueueClass pqc);

    public static PrintQueueClass ConvertOneToPrintQueueClass(string filename, byte[] data)
    {
      PrintQueueClass pqc = new PrintQueueClass();
      // The queue holds exactly this one job, built by QuickCreate.
      pqc.PrintJobs.Add(PrintQueueClass.PrintJobClass.QuickCreate(filename, data));
      return pqc;
    }
  }
}
