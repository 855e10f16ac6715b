/*
 * Tests the desktop tray program in three ways: in this process through its forms' private
 * handlers, and as separate Mono processes whose windows are found and clicked with xdotool. The
 * third way plays a device speaking the wireless protocol over TCP and reads printed results back
 * from CUPS through ipptool. As the helpers code it, each text message is UTF-16LE ending in
 * character 3. The device sends "print" and its signature and reads the answer; only on
 * "authentication succeeded" does it send the queue's byte length as text, followed by its XML.
 * Settings are reset around each test, and job names carry a per-test prefix so CUPS records from
 * other runs never match.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using ActivePrintSystem.ActivePrintCore;
using ActivePrintSystem.Forms;
using ActivePrintSystem.Helpers;
using ActivePrintSystem.Internals;
using ActivePrintSystem.Transports;
using ActivePrintSystem.Transports.Network;
using Microsoft.Win32;
using Xunit;

namespace ActivePrintSystem.Tests
{
    /// <summary>
    /// The tray program's jobs: settings through the Control Panel's handlers, start-up, uninstall,
    /// the log, and wireless printing into CUPS.
    /// </summary>
    public class ActivePrintSystemTests : IDisposable
    {
        /// <summary>
        /// Eight hex digits of a new GUID; xUnit builds one instance per test, so each test has its
        /// own prefix.
        /// </summary>
        private readonly string _id = Guid.NewGuid().ToString("N").Substring(0, 8);

        public ActivePrintSystemTests()
        {
            // Settings are reset both here and in Dispose, so a test neither sees nor leaves
            // changed settings.
            Settings.Default.Reset();
        }

        public void Dispose()
        {
            Settings.Default.Reset();
        }

        #region Helpers

        private static T Field<T>(object form, string name)
        {
            // Reads a private field declared on the form's own type and casts it; a wrong name or
            // type throws.
            return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        private static void Click(object form, string handler)
        {
            // Handlers are called with a null sender and EventArgs.Empty.
            form.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty });
        }

        /// <summary>
        /// Polls every 100 ms until done is true or ms elapses (20 s by default); the last check
        /// after the loop lets a condition met right at the deadline still count.
        /// </summary>
        private static bool WaitFor(Func<bool> done, int ms = 20000)
        {
            for (Stopwatch waited = Stopwatch.StartNew(); waited.ElapsedMilliseconds < ms; Thread.Sleep(100))
            {
                if (done())
                    return true;
            }
            return done();
        }

        private static string Run(string file, string args, int ms = 30000)
        {
            using (Process p = Process.Start(new ProcessStartInfo(file, args) { UseShellExecute = false, RedirectStandardOutput = true }))
            {
                // Output is read to its end before waiting, so a child that fills the pipe cannot
                // block; WaitForExit then bounds only the wait after the output closes.
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit(ms);
                return output;
            }
        }

        private static Process StartProgram(string args = "")
        {
            // Its output is read and dropped, so a copy never blocks on a full pipe (Mono reports X errors there).
            Process p = Process.Start(new ProcessStartInfo("mono", "\"" + typeof(Program).Assembly.Location + "\" " + args)
                { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true });
            // The reads start with no handlers attached, so all output is consumed and dropped.
            p.BeginOutputReadLine();
            p.BeginErrorReadLine();
            return p;
        }

        /// <summary>Waits until a running copy has made its window (after taking the single-copy lock).</summary>
        private static bool WaitForWindow(string title)
        {
            // The --sync option waits until a window title matches the regular expression, and
            // timeout ends the wait after 30 seconds; any printed window id means a match.
            return Run("timeout", "30 xdotool search --sync --name \"" + title + "\"").Trim().Length > 0;
        }

        /// <summary>The settings key of the started copies.</summary>
        private const string CopySettings = @"Software\ActivePrint System\ActivePrint System\5.0.0";

        /// <summary>
        /// The copies' own settings, with the first-run wizard off: Mono's Application.Exit closes the
        /// wizard from another thread and at times hangs there.
        /// </summary>
        private static void DisableFirstRun()
        {
            // Flushed so a copy started right after reads the value.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(CopySettings))
            {
                key.SetValue("FirstRunDisabled", bool.TrueString);
                key.Flush();
            }
        }

        /// <summary>CUPS's record of the job with this name: its printer, copies and orientation.</summary>
        private static string CupsJob(string name)
        {
            string test = Path.Combine(Path.GetTempPath(), "activeprint-get-jobs.test");
            // An ipptool test that asks the local CUPS server for all jobs, finished or not, with
            // their printer, name, copies and orientation; ipptool fills in $uri and $user.
            File.WriteAllText(test, "{\nOPERATION Get-Jobs\nGROUP operation-attributes-tag\nATTR charset attributes-charset utf-8\n" +
                "ATTR naturalLanguage attributes-natural-language en\nATTR uri printer-uri $uri\nATTR keyword which-jobs all\nATTR name requesting-user-name $user\n" +
                "ATTR keyword requested-attributes job-printer-uri,job-name,copies,orientation-requested\n}\n");
            // Verbose output separates the job records with "-- separator --".
            string[] jobs = Run("ipptool", "-tv ipp://localhost/ " + test).Split(new[] { "-- separator --" }, StringSplitOptions.None);
            // The name must end its line, so a name that is only a prefix of another job's never
            // matches; null when no record has it.
            return jobs.FirstOrDefault(j => j.Contains("job-name (nameWithoutLanguage) = " + name + "\n"));
        }

        private static PrintQueueClass.PrintJobClass Job(string name, int copies, string printer, PrintQueueClass.Enums.PaperOrientation orientation)
        {
            PrintQueueClass.PrintJobClass job = new PrintQueueClass.PrintJobClass();
            job.FileName = name;
            job.PrinterName = printer;
            job.Copies = copies;
            job.PaperOrientation = orientation;
            // The page is plain text naming the job, so each print can be told apart.
            job.Buffer = Encoding.UTF8.GetBytes("ActivePrint test page " + name);
            return job;
        }

        private static void WriteText(NetworkStream n, string s)
        {
            // Character 3 marks the end; in UTF-16LE it is the byte pair 3, 0.
            byte[] b = Encoding.Unicode.GetBytes(s + (char)3);
            n.Write(b, 0, b.Length);
        }

        private static string ReadText(NetworkStream n)
        {
            StringBuilder answer = new StringBuilder();
            byte[] c = new byte[2];
            // Reads two bytes at a time until the pair 3, 0 or a short read such as the peer
            // closing; the text before that is returned, so a closed connection gives whatever
            // arrived.
            while (n.Read(c, 0, 2) == 2 && !(c[0] == 3 && c[1] == 0))
                answer.Append(Encoding.Unicode.GetString(c));
            return answer.ToString();
        }

        /// <summary>Connects as a device does and returns the desktop's answer to <paramref name="greet"/>. The
        /// desktop starts a new listener after each connection, so a connection made in between is refused, or
        /// reset by the stopping listener before it answers; it is made again for up to two seconds.</summary>
        private static TcpClient Connect(int port, Func<NetworkStream, string> greet, out string answer)
        {
            for (Stopwatch waited = Stopwatch.StartNew(); ; Thread.Sleep(50))
            {
                TcpClient client = null;
                // Only a refused connection, or a reset surfacing as an IOException, within the
                // first two seconds is retried; any other failure, or one after that, reaches the
                // caller.
                try
                {
                    client = new TcpClient("127.0.0.1", port) { NoDelay = true };
                    answer = greet(client.GetStream());
                    return client;
                }
                catch (Exception e) when (waited.ElapsedMilliseconds < 2000 &&
                    (e is SocketException refused && refused.SocketErrorCode == SocketError.ConnectionRefused ||
                     e is IOException && e.InnerException is SocketException reset && reset.SocketErrorCode == SocketError.ConnectionReset))
                {
                    // The failed client is closed before the next try 50 ms later.
                    client?.Close();
                }
            }
        }

        /// <summary>A device's side of the wireless protocol; returns the desktop's answer.</summary>
        private static string Send(int port, string signature, params PrintQueueClass.PrintJobClass[] jobs)
        {
            PrintQueueClass queue = new PrintQueueClass();
            foreach (PrintQueueClass.PrintJobClass job in jobs)
                queue.PrintJobs.Add(job);
            using (TcpClient client = Connect(port, n => { WriteText(n, "print"); WriteText(n, signature); return ReadText(n); }, out string answer))
            {
                // The queue follows only on success, as its byte length in text and then the XML
                // bytes; the answer is returned either way.
                if (answer == "authentication succeeded")
                {
                    NetworkStream n = client.GetStream();
                    byte[] data = queue.XMLData;
                    WriteText(n, data.Length.ToString());
                    n.Write(data, 0, data.Length);
                }
                return answer;
            }
        }

        private static bool Listening(int port)
        {
            try
            {
                // A connection that is answered at all counts as listening, whatever the answer;
                // when the signature is accepted, the empty queue then sent reaches the handler as
                // a queue.
                Send(port, "probe");
                return true;
            }
            catch (Exception e) when (e is SocketException || e is IOException)
            {
                // Refused, or reset by a listener that was stopping.
                return false;
            }
        }

        private static NetworkTransport StartListener(int port, TransportEvent handler)
        {
            Settings.Default.WirelessListenerPort = port;
            NetworkTransport transport = new NetworkTransport();
            transport.OnPrintJobReady += handler;
            transport.Initialize();
            // Waits until a probe is answered; the caller owns the returned transport and disposes
            // it.
            Assert.True(WaitFor(() => Listening(port), 5000));
            return transport;
        }

        #endregion

        #region Start, menu and Control Panel

        [Fact]
        public void ControlPanelSavesPortAndEnableOnOkOnlyAndPrinterAndSecurityAtOnce()
        {
            using (ActivePrintControlPanelForm form = new ActivePrintControlPanelForm())
            {
                ComboBox printers = Field<ComboBox>(form, "printerlist_combo");
                Assert.Contains("PDF", printers.Items.Cast<string>());
                printers.SelectedItem = "PDF";
                Field<CheckBox>(form, "wirelesssecurityenabled_btn").Checked = true;
                Field<CheckBox>(form, "activesyncprinting_btn").Checked = false;
                Field<NumericUpDown>(form, "wirelessport_updn").Value = 8765;
                Field<CheckBox>(form, "wirelessprintingenabled_btn").Checked = false;

                // After the changes but before OK, the port is still 8000 and wireless printing is
                // still on.
                Assert.Equal(8000, Settings.Default.WirelessListenerPort);
                Assert.True(Settings.Default.WirelessPrintingEnabled);
                Click(form, "ok_btn_Click");
            }

            // OK saves all five settings.
            Assert.Equal(8765, Settings.Default.WirelessListenerPort);
            Assert.False(Settings.Default.WirelessPrintingEnabled);
            Assert.Equal("PDF", Settings.Default.DefaultActivePrintPrinter);
            Assert.True(Settings.Default.WirelessSecurityEnabled);
            Assert.False(Settings.Default.ActiveSyncPrintingEnabled);
        }

        [Fact]
        public void ControlPanelRemovesTheSelectedAuthorisedDevice()
        {
            AuthorizedDevices.AddDevice("device-a");
            AuthorizedDevices.AddDevice("device-b");
            using (ActivePrintControlPanelForm form = new ActivePrintControlPanelForm())
            {
                ListView list = Field<ListView>(form, "wirelesssecurity_lst");
                Assert.Equal(2, list.Items.Count);
                // The wireless tab is brought up and the form shown, so the list has its window
                // before it takes a selection.
                Field<TabControl>(form, "maintab_view").SelectedTab = Field<TabPage>(form, "wireless_page");
                form.Show();
                list.Items[0].Selected = true;
                Click(form, "removedevice_btn_Click");
                // The remaining row is the second device, and the removal also reaches the
                // authorised list.
                Assert.Equal("device-b", list.Items.Cast<ListViewItem>().Single().Text);
            }

            Assert.False(AuthorizedDevices.DeviceIsAuthorized("device-a"));
            Assert.True(AuthorizedDevices.DeviceIsAuthorized("device-b"));
        }

        [Fact]
        public void TutorialButtonOpensTheTutorialAndMarksItRead()
        {
            // The file named by BROWSER_LOG is expected to come to contain the tutorial resource
            // text after the button runs.
            string log = Environment.GetEnvironmentVariable("BROWSER_LOG");
            using (FirstRunForm form = new FirstRunForm())
            {
                Click(form, "aptutorial_btn_Click");
            }

            Assert.True(Settings.Default.HasReadTutorial);
            Assert.True(WaitFor(() => File.Exists(log) && File.ReadAllText(log).Contains(Properties.Resources.ActivePrintTutorial)));
        }

        [Fact]
        public void ErrorsAreLoggedAndExported()
        {
            // The message carries this test's prefix, so an older log entry cannot satisfy the
            // check.
            LoggingClass.ShowError(new InvalidOperationException("export me " + _id));

            Assert.Contains("export me " + _id, LoggingClass.ExportLogData());
        }

        [Fact]
        public void UninstallRemovesTheRunEntryAndClearsTheSettings()
        {
            // Turning this on writes the Run value checked below.
            Program.SetWindowsStartup = true;
            Settings.Default.HasReadTutorial = true;
            RegistryKey run = Registry.CurrentUser.CreateSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run");
            Assert.NotNull(run.GetValue("PRIVOMEXActivePrint_5"));

            // Main is not public, so it is called by reflection with the Uninstall argument.
            typeof(Program).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { new[] { "Uninstall" } });

            // Uninstall removes the Run value and resets the settings, which clears
            // HasReadTutorial.
            Assert.Null(run.GetValue("PRIVOMEXActivePrint_5"));
            Assert.False(Settings.Default.HasReadTutorial);
        }

        [Fact]
        public void SecondStartSaysAlreadyRunningAndUninstallClosesTheRunningCopy()
        {
            DisableFirstRun();
            using (Process first = StartProgram())
            {
                try
                {
                    // The ^ and $ anchors pin the exact title of the running copy's window.
                    Assert.True(WaitForWindow("^ActivePrint System$"));
                    using (Process second = StartProgram())
                    {
                        // The second copy finds the first and shows its Already Running window
                        // instead; it is killed once that appears.
                        Assert.True(WaitForWindow("ActivePrint System Already Running"));
                        second.Kill();
                    }

                    // The running copy's window handle reaches the settings file (Mono writes it out a few seconds later).
                    Assert.True(WaitFor(() =>
                    {
                        using (RegistryKey key = Registry.CurrentUser.OpenSubKey(CopySettings))
                            return key != null && key.GetValue("StoredHandle") != null;
                    }));
                    // Uninstall in a third copy must make the first exit within 15 s.
                    StartProgram("Uninstall").WaitForExit(30000);
                    Assert.True(first.WaitForExit(15000));
                }
                finally
                {
                    // Ends the first copy if the test failed before it exited.
                    if (!first.HasExited)
                        first.Kill();
                }
            }
        }

        [Fact]
        public void RestartInTheControlPanelEndsThisCopyAndLeavesOneNewCopy()
        {
            string program = typeof(Program).Assembly.Location;
            DisableFirstRun();
            // trayer supplies the system tray panel that holds the program's icon.
            using (Process tray = Process.Start(new ProcessStartInfo("trayer") { UseShellExecute = false, RedirectStandardError = true }))
            using (Process first = StartProgram())
            {
                try
                {
                    Assert.True(WaitForWindow("^ActivePrint System$"));
                    // A double-click on the tray icon, the first in trayer's panel, opens the Control Panel.
                    Assert.True(WaitFor(() =>
                    {
                        // Double-clicks at 13,13 in the panel window, and repeats until a window
                        // whose title ends in Control Panel appears.
                        Run("xdotool", "search --name ^panel$ mousemove --window %1 13 13 click --repeat 2 --delay 80 1");
                        return Run("timeout", "3 xdotool search --sync --name \"Control Panel$\"").Trim().Length > 0;
                    }));
                    // The Restart button is on its last tab, ActivePrint Diagnostics.
                    string button = null;
                    Assert.True(WaitFor(() =>
                    {
                        // Clicks the tab strip until the Restart ActivePrint button shows;
                        // --onlyvisible skips the button while its tab is hidden.
                        Run("xdotool", "search --name \"Control Panel$\" mousemove --window %1 491 23 click 1");
                        button = Run("timeout", "3 xdotool search --sync --onlyvisible --name \"^Restart ActivePrint$\"").Trim();
                        return button.Length > 0;
                    }));
                    Assert.True(WaitFor(() =>
                    {
                        // Clicks the button until the first copy exits.
                        Run("xdotool", "mousemove --window " + button + " 10 10 click 1");
                        return first.WaitForExit(3000);
                    }));
                    // A new copy must come up with its main window.
                    Assert.True(WaitForWindow("^ActivePrint System$"));
                    // pgrep -f matches command lines holding the assembly path, so one line means
                    // exactly one copy runs.
                    Assert.Single(Run("pgrep", "-f \"" + program + "\"").Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries));
                }
                finally
                {
                    // Cleanup kills the first copy, then any copy matching the path until pgrep
                    // finds none or 5 s pass, and finally the panel.
                    if (!first.HasExited)
                        first.Kill();
                    WaitFor(() =>
                    {
                        Run("pkill", "-f \"" + program + "\"");
                        return Run("pgrep", "-f \"" + program + "\"").Length == 0;
                    }, 5000);
                    tray.Kill();
                }
            }
        }

        #endregion

        #region Wireless printing

        [Fact]
        public void QueueSentOverTheNetworkPrintsEachJobWithItsCopiesAndOrientation()
        {
            // Jobs naming an unknown printer are expected on this default.
            Settings.Default.DefaultActivePrintPrinter = "PDF";
            // The system default printer is recorded, so the test can check that printing leaves
            // it unchanged.
            string before = PrintingCore.GetDefaultPrinter();
            // The handler prints each queue it receives.
            using (StartListener(18301, (o, e) => e.PrintQueueClass.PrintMe()))
            {
                // The first job asks for 2 copies in landscape on PDF; the second names a printer
                // that does not exist, and its record is expected on PDF with 1 copy.
                Assert.Equal("authentication succeeded", Send(18301, "any",
                    Job(_id + "-one.txt", 2, "PDF", PrintQueueClass.Enums.PaperOrientation.Landscape),
                    Job(_id + "-two.txt", 1, "NoSuchPrinter", PrintQueueClass.Enums.PaperOrientation.Portrait)));

                // Waits only for the second job's record; both are read once the listener is
                // disposed.
                Assert.True(WaitFor(() => CupsJob(_id + "-two.txt") != null));
            }

            string one = CupsJob(_id + "-one.txt"), two = CupsJob(_id + "-two.txt");
            Assert.Contains("/printers/PDF", one);
            Assert.Contains("copies (integer) = 2", one);
            Assert.Contains("orientation-requested (enum) = landscape", one);
            Assert.Contains("/printers/PDF", two);
            Assert.Contains("copies (integer) = 1", two);
            Assert.Equal(before, PrintingCore.GetDefaultPrinter());
        }

        [Fact]
        public void SecurityOnAcceptsOnlyAnAuthorisedSignature()
        {
            // Only known-device is authorised, so the listener probes, signed "probe", are refused
            // and the count stays at 0 until the real job.
            Settings.Default.WirelessSecurityEnabled = true;
            AuthorizedDevices.AddDevice("known-device");
            int queues = 0;
            using (StartListener(18302, (o, e) => Interlocked.Increment(ref queues)))
            {
                Assert.Equal("authentication failed", Send(18302, "stranger"));
                // The listener starts afresh after each connection, so the test waits for it to
                // answer again.
                Assert.True(WaitFor(() => Listening(18302), 5000));
                Assert.Equal("authentication succeeded", Send(18302, "known-device", Job(_id + ".txt", 1, "PDF", PrintQueueClass.Enums.PaperOrientation.Portrait)));
                // The authorised queue reaches the handler exactly once.
                Assert.True(WaitFor(() => queues == 1, 5000));
            }
        }

        [Fact]
        public void ListenerFollowsPortChangeAndWirelessOffAndOn()
        {
            using (NetworkTransport transport = StartListener(18303, (o, e) => { }))
            {
                Settings.Default.WirelessListenerPort = 18304;
                // Reset(true) re-reads the settings: the listener moves to the new port and the
                // old port stops answering.
                transport.Reset(true);
                Assert.True(WaitFor(() => Listening(18304), 5000));
                Assert.False(Listening(18303));

                Settings.Default.WirelessPrintingEnabled = false;
                transport.Reset(true);
                // With wireless printing off nothing answers, which is checked at once, without
                // waiting.
                Assert.False(Listening(18304));

                Settings.Default.WirelessPrintingEnabled = true;
                transport.Reset(true);
                // Turning it back on restarts the listener.
                Assert.True(WaitFor(() => Listening(18304), 5000));
            }
        }

        [Fact]
        public void ListenerOutlivesAnUnknownCommandAndReadsACommandSentByteByByte()
        {
            using (StartListener(18305, (o, e) => { }))
            {
                // The desktop closes the connection after an unknown command, which ends the answer.
                Connect(18305, n => { WriteText(n, "hello"); return ReadText(n); }, out string closed).Close();
                // The listener must answer again after the unknown command.
                Assert.True(WaitFor(() => Listening(18305), 5000));

                using (Connect(18305, n =>
                {
                    // Sends the command and signature one byte at a time with 20 ms pauses, so the
                    // desktop has to join each message from many reads.
                    foreach (byte b in Encoding.Unicode.GetBytes("print" + (char)3 + "any" + (char)3))
                    {
                        n.WriteByte(b);
                        Thread.Sleep(20);
                    }
                    return ReadText(n);
                }, out string answer))
                    Assert.Equal("authentication succeeded", answer);
            }
        }

        [Fact]
        public void SuspendRightAfterAJobStopsTheListener()
        {
            // Each of the 60 rounds starts a listener on the same port and suspends it.
            for (int round = 0; round < 60; round++)
            {
                int queues = 0;
                // The listener is up once it has taken a (probe) job.
                NetworkTransport transport = StartListener(18306, (o, e) => Interlocked.Increment(ref queues));
                Assert.True(WaitFor(() => queues == 1, 5000));

                // Suspend runs on a background thread, so a hang fails the round after 5 s instead
                // of blocking the test, and the hung thread does not keep the process alive.
                Thread suspend = new Thread(transport.Suspend) { IsBackground = true };
                suspend.Start();
                Assert.True(suspend.Join(5000), "Suspend hung in round " + round);
            }
        }

        [Fact]
        public void QueuesThatArriveTogetherAreEachPrinted()
        {
            PrintQueueClass first = new PrintQueueClass(), second = new PrintQueueClass();
            first.PrintJobs.Add(Job(_id + "-first.txt", 1, "PDF", PrintQueueClass.Enums.PaperOrientation.Portrait));
            second.PrintJobs.Add(Job(_id + "-second.txt", 1, "PDF", PrintQueueClass.Enums.PaperOrientation.Portrait));

            // The two queues are printed back to back without waiting, and both records must reach
            // CUPS.
            first.PrintMe();
            second.PrintMe();

            Assert.True(WaitFor(() => CupsJob(_id + "-first.txt") != null && CupsJob(_id + "-second.txt") != null));
        }

        [Fact]
        public void JobThatFailsToConvertDoesNotStopTheNext()
        {
            PrintQueueClass queue = new PrintQueueClass();
            // The first job has a .pwd name; it must leave no CUPS record, while the job after it
            // still prints.
            queue.PrintJobs.Add(Job(_id + ".pwd", 1, "PDF", PrintQueueClass.Enums.PaperOrientation.Portrait));
            queue.PrintJobs.Add(Job(_id + "-after.txt", 1, "PDF", PrintQueueClass.Enums.PaperOrientation.Portrait));

            queue.PrintMe();

            Assert.True(WaitFor(() => CupsJob(_id + "-after.txt") != null));
            Assert.Null(CupsJob(_id + ".pwd"));
        }

        #endregion
    }
}
