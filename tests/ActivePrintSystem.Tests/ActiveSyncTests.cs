/*
 * Tests that the transport picks up queued jobs from a device, empties the device's queue and
 * writes the printer list to the registry. The device is a fresh temporary folder named through
 * the ACTIVEPRINT_DEVICE environment variable. Each test builds that folder with MakeDevice,
 * creates a transport, calls Initialize and then runs the Windows Forms message loop with Pump
 * until the expected event arrives. ManualPrint is checked without pumping, because its result and
 * event are seen straight after the call returns. The constructor and Dispose both turn printing
 * on in the shared settings, so a test that turns it off cannot leak into the next.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using ActivePrintSystem.ActivePrintCore;
using ActivePrintSystem.Internals;
using ActivePrintSystem.Transports;
using ActivePrintSystem.Transports.ActiveSync;
using Microsoft.Win32;
using Xunit;

namespace ActivePrintSystem.Tests
{
    /// <summary>
    /// The ActiveSync transport against the device stand-in: a folder named by ACTIVEPRINT_DEVICE.
    /// </summary>
    public class ActiveSyncTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so the Guid gives every test its own device
        /// folder.
        /// </summary>
        private readonly string _device = Path.Combine(Path.GetTempPath(), "activesync_test_device_" + Guid.NewGuid().ToString("N"));
        private string QueueFile => Path.Combine(_device, "Program Files", "ActivePrint", "printqueueclass.xml");

        public ActiveSyncTests()
        {
            // Set before any transport is built, since the transport finds the device through this
            // variable.
            Environment.SetEnvironmentVariable("ACTIVEPRINT_DEVICE", _device);
            Settings.Default.ActiveSyncPrintingEnabled = true;
        }

        public void Dispose()
        {
            // Settings.Default is shared by all tests, so the value
            // ActiveSyncPrintingTurnedOffTakesNothingFromTheDevice sets is undone here.
            Settings.Default.ActiveSyncPrintingEnabled = true;
            // Guarded because Directory.Delete throws when the folder is missing, for example
            // after a test that ends before MakeDevice runs.
            if (Directory.Exists(_device))
                Directory.Delete(_device, true);
        }

        /// <summary>A device with the client installed, holding a queue of the given jobs.</summary>
        private void MakeDevice(params string[] jobs)
        {
            // Called with no names, this writes a queue with no jobs: the client is installed but
            // there is nothing to print.
            PrintQueueClass queue = new PrintQueueClass();
            foreach (string name in jobs)
            {
                PrintQueueClass.PrintJobClass job = new PrintQueueClass.PrintJobClass();
                job.FileName = name;
                // Each buffer holds "text of " plus the name, for example "text of photo.jpg", so
                // a test can tell which job it got back.
                job.Buffer = System.Text.Encoding.UTF8.GetBytes("text of " + name);
                queue.PrintJobs.Add(job);
            }
            // Creates Program Files\ActivePrint, the folder that sets a device with the client
            // apart from one that only has a Windows folder.
            Directory.CreateDirectory(Path.GetDirectoryName(QueueFile));
            File.WriteAllBytes(QueueFile, queue.XMLData);
        }

        /// <summary>Runs the message loop (the device events come on it) until done or 10 s pass.</summary>
        private static void Pump(Func<bool> done, int ms = 10000)
        {
            // Polls every 50 ms, so the default 10000 ms allows at most 200 rounds. On timeout it
            // returns without failing, and the caller's asserts report the problem.
            for (int waited = 0; !done() && waited < ms; waited += 50)
            {
                Application.DoEvents();
                Thread.Sleep(50);
            }
        }

        [Fact]
        public void DeviceConnectingWithJobsPrintsThemEmptiesItsQueueAndGetsThePrinters()
        {
            MakeDevice("notes.txt", "photo.jpg");
            TransportEventArgs fired = null;
            using (ActiveSyncTransport transport = new ActiveSyncTransport())
            {
                transport.OnPrintJobReady += (o, e) => fired = e;
                transport.Initialize();
                Pump(() => fired != null);
            }

            Assert.NotNull(fired);
            Assert.Equal("ActiveSyncTransport", fired.EventType);
            Assert.Equal(new[] { "notes.txt", "photo.jpg" }, System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Select(fired.PrintQueueClass.PrintJobs, j => j.FileName)));
            Assert.Equal("text of photo.jpg", System.Text.Encoding.UTF8.GetString(System.Linq.Enumerable.Last(fired.PrintQueueClass.PrintJobs).Buffer));
            // After the event the transport has rewritten the device's queue file with no jobs.
            Assert.Empty(PrintQueueClass.LoadQueue(File.ReadAllBytes(QueueFile)).PrintJobs);
            using (RegistryKey client = Registry.CurrentUser.OpenSubKey(@"Software\ActivePrint"))
            {
                Assert.Equal(RegistryValueKind.MultiString, client.GetValueKind("Printers"));
                Assert.Equal(Settings.Default.DefaultActivePrintPrinter, client.GetValue("DefaultPrinter"));
            }
        }

        [Fact]
        public void DeviceWithoutTheClientRaisesOnNewDeviceConnected()
        {
            // Only a Windows folder exists, so the device is present but the client is not.
            Directory.CreateDirectory(Path.Combine(_device, "Windows"));
            bool newDevice = false, printed = false;
            using (ActiveSyncTransport transport = new ActiveSyncTransport())
            {
                transport.OnNewDeviceConnected += (o, e) => newDevice = true;
                transport.OnPrintJobReady += (o, e) => printed = true;
                transport.Initialize();
                Pump(() => newDevice);
            }

            Assert.True(newDevice);
            Assert.False(printed);
        }

        [Fact]
        public void ManualPrintTellsNoDeviceNoJobsAndPrintedApart()
        {
            using (ActiveSyncTransport transport = new ActiveSyncTransport())
            {
                PrintQueueClass fired = null;
                transport.OnPrintJobReady += (o, e) => fired = e.PrintQueueClass;

                // The device folder does not exist yet.
                Assert.Equal(ManualPrintResult.NotAvailable, transport.ManualPrint());

                MakeDevice();
                Assert.Equal(ManualPrintResult.NoPrintJobs, transport.ManualPrint());
                Assert.Null(fired);

                MakeDevice("letter.txt");
                Assert.Equal(ManualPrintResult.PrintJobEventFired, transport.ManualPrint());
                Assert.Equal("letter.txt", System.Linq.Enumerable.Single(fired.PrintJobs).FileName);
                // The first print emptied the device queue, so a second call finds nothing.
                Assert.Equal(ManualPrintResult.NoPrintJobs, transport.ManualPrint());
            }
        }

        [Fact]
        public void ActiveSyncPrintingTurnedOffTakesNothingFromTheDevice()
        {
            Settings.Default.ActiveSyncPrintingEnabled = false;
            MakeDevice("secret.txt");
            byte[] before = File.ReadAllBytes(QueueFile);
            bool printed = false;
            using (ActiveSyncTransport transport = new ActiveSyncTransport())
            {
                transport.OnPrintJobReady += (o, e) => printed = true;
                transport.Initialize();
                // A short 2500 ms wait (50 rounds), because the expected outcome is that nothing
                // fires.
                Pump(() => printed, 2500);

                Assert.Equal(ManualPrintResult.NotAvailable, transport.ManualPrint());
            }

            Assert.False(printed);
            // A byte-for-byte comparison shows that the device's queue file was not rewritten.
            Assert.Equal(before, File.ReadAllBytes(QueueFile));
        }
    }
}
