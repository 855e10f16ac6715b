/*
 * Adds print jobs to the queue held in Settings and saves it; nothing is sent anywhere. Each
 * overload reads the stored queue, appends the new jobs in order and writes the queue back through
 * SaveQueueClass. Each call reports Success.
 */
using System;
using ActivePrint_SP.Internals;
using ActivePrint_SP.Helpers;
using ActivePrint_SP.ActivePrintCore;
using System.IO;

namespace ActivePrint_SP.Transports.Classic
{
  class ClassicTransport : TransportClass
  {
    public static ClassicTransport Default
    {
      get { return new ClassicTransport(); }
    }

    private ClassicTransport()
      : base()
    { }

    public override TransportResult SendOneFile(string filename, byte[] data)
    {
      // Path.GetExtension keeps the dot, so "report.pdf" is queued with icon extension ".pdf".
      return SendOneFile(filename, Path.GetExtension(filename), data);
    }
    public override TransportResult SendOneFile(PrintQueueClass.PrintJobClass pjc)
    {
      PrintQueueClass pqcs = Settings.Default.PrintQueueClass;
      pqcs.PrintJobs.Add(pjc);
      Settings.Default.SaveQueueClass(pqcs);

      return TransportResult.Success;
    }
    public override TransportResult SendOneFile(string filename, string iconextension, byte[] data)
    {
      PrintQueueClass.PrintJobClass jc = new PrintQueueClass.PrintJobClass();
      jc.FileName = filename;
      jc.IconExtension = iconextension;
      jc.Buffer = data;
      return SendOneFile(jc);
    }
    public override TransportResult SendMultipleFiles(PrintQueueClass pqc)
    {
      PrintQueueClass pqcs = Settings.Default.PrintQueueClass;
      // Jobs go after those already stored, so a two-job queue sent to a store holding three
      // leaves five.
      foreach (PrintQueueClass.PrintJobClass jc in pqc.PrintJobs)
        pqcs.PrintJobs.Add(jc);
      Settings.Default.SaveQueueClass(pqcs);

      return TransportResult.Success;
    }
  }
}
