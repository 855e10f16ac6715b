/*
 * Adds print jobs to the persistent queue kept in Settings. Both file overloads build a job and
 * end in the job overload, which reads the stored queue, adds the job and saves it back.
 * SendMultipleFiles does the same for every job of the given queue, with one save at the end.
 * Every path returns Success.
 */
using System;
using ActivePrint.ActivePrintCore;
using ActivePrint.Internals;
using System.IO;

namespace ActivePrint.Transports.Classic
{
    class ClassicTransport : TransportClass
    {
        public static ClassicTransport Default
        {
          get { return new ClassicTransport(); }
        }

        private ClassicTransport()
        {
        }

        public override TransportResult SendOneFile(string filename, byte[] data)
        {
          return SendOneFile(filename, Path.GetExtension(filename), data);
        }

        public override TransportResult SendOneFile(PrintQueueClass.PrintJobClass pjc)
        {
          // This is a read, modify and save cycle; the added job persists only because
          // SaveQueueClass runs afterwards.
          PrintQueueClass pqc = Settings.Default.PrintQueueClass;

          pqc.PrintJobs.Add(pjc);

          Settings.Default.SaveQueueClass(pqc);

          return TransportResult.Success;
        }

        public override TransportResult SendOneFile(string filename, string iconextension, byte[] data)
        {
          // Fields are set one by one rather than through QuickCreate, so the caller's icon
          // extension is kept as given.
          PrintQueueClass.PrintJobClass pjc = new PrintQueueClass.PrintJobClass();
          pjc.FileName = filename;
          pjc.IconExtension = iconextension;
          pjc.Buffer = data;

          return SendOneFile(pjc);
        }

        public override TransportResult SendMultipleFiles(PrintQueueClass pqc)
        {
          PrintQueueClass main_pqc = Settings.Default.PrintQueueClass;

          foreach (PrintQueueClass.PrintJobClass pjc in pqc.PrintJobs)
          {
            main_pqc.PrintJobs.Add(pjc);
          }

          // A single save after all jobs are added, rather than one save per job.
          Settings.Default.SaveQueueClass(main_pqc);

          return TransportResult.Success;
        }
    }
}
