/*
 * Runs a tray-only Windows Forms application that receives print jobs from two transports and
 * prints them. Main either handles an uninstall argument by removing the startup entry and the
 * settings, or enforces a single instance, builds a Program and runs a message loop with no main
 * form until Application.Exit. The constructor creates the native window, two repeating timers,
 * the tray icon and its menu, the power-event hook and both transports, each step in its own try
 * so that one failure does not stop the rest. Both transports feed OnPrintJobReady, which checks
 * the license before printing, and _bstate remembers the last balloon shown so that a click on it
 * opens the matching form.
 */
#region Using Statements
using System;
using System.Threading;
using System.Windows.Forms;
using ActivePrintSystem.ActivePrintCore;
using ActivePrintSystem.Forms;
using ActivePrintSystem.Helpers;
using ActivePrintSystem.Transports;
using ActivePrintSystem.Transports.ActiveSync;
using ActivePrintSystem.Transports.Network;
using System.Drawing;
using ActivePrintSystem.Licensing;
using Microsoft.Win32;
using System.Timers;
#endregion

namespace ActivePrintSystem
{
    public class Program : IDisposable
    {
        private NotifyIcon _notifyicon;
        private System.Timers.Timer _license_timer;
        private System.Timers.Timer _wireless_timer;
        /// <summary>
        /// Set just before a balloon is shown and read when a balloon is clicked; a click clears it
        /// back to Nothing, and a balloon that closes without a click leaves it unchanged.
        /// </summary>
        private BalloonState _bstate;
        private Transports.ActiveSync.ActiveSyncTransport _astrans;
        /// <summary>
        /// Can be reassigned from the wireless timer's thread when it is null, as well as being
        /// read by UI-thread handlers.
        /// </summary>
        private Transports.Network.NetworkTransport _nettrans;
        private Helpers.NativeWindowClass _nwc;

        [STAThread]
        static void Main(string[] args)
        {
            // Any first argument containing "Uninstall", for example "/Uninstall", takes the
            // cleanup path: other instances are closed, the Run entry and all stored settings are
            // removed, and Main returns before the single-instance check or any UI is created.
            if (args.Length > 0)
                if (args[0].Contains("Uninstall"))
                {
                    CloseOtherWindows();

                    SetWindowsStartup = false;
                    Internals.Settings.Default.Reset();

                    return;
                }


            try
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
            }
            catch (Exception ex)
            {
                LoggingClass.ShowError(ex);
            }

            // The Run entry is rewritten on every normal start, so it follows the executable if it
            // moves; because this comes before the single-instance check, a second launch rewrites
            // it too.
            SetWindowsStartup = true;
            if (!SingleApplication.Run())
            {
                MessageBox.Show("The ActivePrint System is already running.\n\nOnly one instance of the ActivePrint System can run at one time.",
                    "ActivePrint System Already Running", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            //added to keep user from getting damn red X dialog.
            try
            {
                // Routes exceptions that escape UI-thread event handlers to LoggingClass.ShowError
                // instead of the default dialog; exceptions on timer or worker threads do not pass
                // through this event.
                Application.ThreadException += new ThreadExceptionEventHandler(Application_ThreadException);
            }
            catch (Exception ex)
            {
                ex.ToString();
            }

            try
            {
                // The message loop has no main form, so it ends only through Application.Exit,
                // after which leaving the using block disposes the timers, icon and transports. If
                // the constructor throws, the object is never assigned, Dispose is not called, and
                // the catch below logs the exception.
                using (new Program())
                {
                    Application.Run();
                }
            }
            catch (Exception ex)
            {
                LoggingClass.ShowError(ex);
            }
        }

        static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            // Show the ThreadException object's message.
            LoggingClass.ShowError(e.Exception);
        }

        public static bool SetWindowsStartup
        {
            set
            {
                try
                {
                    // CreateSubKey opens the key when it already exists; the executable path is
                    // quoted so that a path containing spaces starts as one command, and
                    // DeleteValue with false ignores a missing entry.
                    using (RegistryKey run = Registry.CurrentUser.CreateSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run"))
                    {
                        if (value)
                            run.SetValue("PRIVOMEXActivePrint_5", "\"" + Application.ExecutablePath + "\"", RegistryValueKind.String);
                        else
                            run.DeleteValue("PRIVOMEXActivePrint_5", false);
                    }
                }
                catch (Exception ex)
                {
                    LoggingClass.ShowError(ex);
                }
            }
        }

        public static void ResetActivePrint()
        {
            // Reads back the quoted executable path that SetWindowsStartup stored and passes it to
            // WebLauncher.LaunchWebAddress; if the entry is absent, the value passed is null.
            WebLauncher.LaunchWebAddress((string)Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run")
                .GetValue("PRIVOMEXActivePrint_5"));
        }

        public static void CloseOtherWindows()
        {
            NativeWindowClass.CloseOthers();
        }

        #region ctor

        /// <summary>
        /// A field that a failed constructor step left null is skipped, so the later resources are
        /// still disposed.
        /// </summary>
        public void Dispose()
        {
            // The handle is released first, then the timers are stopped so that no new Elapsed
            // callbacks are queued, although a callback already running can still finish. Hiding
            // the icon before disposing it removes it from the notification area.
            if (_nwc != null)
                _nwc.ReleaseHandle();

            _license_timer?.Stop();
            _license_timer?.Dispose();

            _wireless_timer?.Stop();
            _wireless_timer?.Dispose();

            if (_notifyicon != null)
                _notifyicon.Visible = false;
            _notifyicon?.Dispose();

            _astrans?.Dispose();
            _nettrans?.Dispose();
        }

        public Program()
        {
            // This step sits outside any try, so a failure here aborts the constructor and is
            // logged by Main, which then returns without entering the message loop.
            _nwc = new NativeWindowClass();
            _nwc.CreateHandle(new CreateParams());

            try
            {
                //30 minutes
                _license_timer = new System.Timers.Timer(new TimeSpan(0, 30, 0).TotalMilliseconds);
                _license_timer.Elapsed += new ElapsedEventHandler(_license_timer_Elapsed);
                // AutoReset defaults to true, so Elapsed repeats every 1,800,000 ms on a
                // thread-pool thread rather than on the UI thread.
                _license_timer.Start();
            }
            catch (Exception ex)
            {
                LoggingClass.ShowError(ex);
            }

            try
            {
                //10 seconds
                _wireless_timer = new System.Timers.Timer(new TimeSpan(0, 0, 10).TotalMilliseconds);
                _wireless_timer.Elapsed += new ElapsedEventHandler(_wireless_timer_Elapsed);
                // Repeats every 10,000 ms, also off the UI thread; each tick resets the network
                // transport.
                _wireless_timer.Start();
            }
            catch (Exception ex)
            {
                LoggingClass.ShowError(ex);
            }

            #region Tray Icon

            try
            {
                // Items are added in display order, and each "-" entry becomes a separator.
                // Double-clicking the icon opens the same control panel as its menu item.
                _notifyicon = new NotifyIcon();
                _notifyicon.Text = "ActivePrint System";
                _notifyicon.Icon = Properties.Resources.notifyicon;
                _notifyicon.DoubleClick += new EventHandler(Mnu_ActivePrint_System_Control);
                _notifyicon.ContextMenuStrip = new ContextMenuStrip();
                _notifyicon.ContextMenuStrip.Items.Add("About ActivePrint System", null, Mnu_About_ActivePrint_System);
                _notifyicon.ContextMenuStrip.Items.Add("ActivePrint System Tutorial", null, Mnu_ActivePrint_System_Tutorial);
                _notifyicon.ContextMenuStrip.Items.Add("-");
                _notifyicon.ContextMenuStrip.Items.Add("ActivePrint System Control Panel", null, Mnu_ActivePrint_System_Control);
                _notifyicon.ContextMenuStrip.Items.Add("ActivePrint Mobile Client Installation", null, Mnu_MobileClient);
                _notifyicon.ContextMenuStrip.Items.Add("Available ActivePrint Wireless Addresses", null, Mnu_WirelessAddresses);
                _notifyicon.ContextMenuStrip.Items.Add("-");
                _notifyicon.ContextMenuStrip.Items.Add("Purchase/Upgrade ActivePrint", null, Mnu_Purchase_ActivePrint);
                _notifyicon.ContextMenuStrip.Items.Add("ActivePrint Registration", null, Mnu_ActivePrint_Registration);
                _notifyicon.ContextMenuStrip.Items.Add("Get ActivePrint x5 Service", null, Mnu_ActivePrintx5);
                _notifyicon.ContextMenuStrip.Items.Add("-");
                _notifyicon.ContextMenuStrip.Items.Add("Manual Print", null, Mnu_Manual_ActiveSync_Print);
                _notifyicon.ContextMenuStrip.Items.Add("-");
                _notifyicon.ContextMenuStrip.Items.Add("Shut Down ActivePrint System", null, Mnu_Shut_Down_ActivePrint_System);
                _notifyicon.Visible = true;

                //You caught me, no balloon event for closed.... FYI
                _notifyicon.BalloonTipClicked += new EventHandler(_notifyicon_BalloonTipClicked);
            }
            catch (Exception ex)
            {
                LoggingClass.ShowError(ex);
            }
            #endregion

            try
            {
                SystemEvents.PowerModeChanged += new PowerModeChangedEventHandler(SystemEvents_PowerModeChanged);
            }
            catch (Exception ex)
            {
                LoggingClass.ShowError(ex);
            }

            #region Transports

            try
            {
                // Each transport is built in its own try, so an ActiveSync failure still lets the
                // network transport start, and a field whose construction failed stays null.
                // Handlers are attached before Initialize, so any event raised from Initialize
                // reaches them.
                _astrans = new ActiveSyncTransport();
                _astrans.OnPrintJobReady += new TransportEvent(OnPrintJobReady);
                _astrans.OnNewDeviceConnected += new EventHandler(_astrans_OnNewDeviceConnected);
                _astrans.Initialize();
            }
            catch (Exception ex)
            {
                LoggingClass.ShowError(ex);
            }

            try
            {
                // Shares OnPrintJobReady with the ActiveSync transport; that handler tells the two
                // apart by TransportType.
                _nettrans = new NetworkTransport();
                _nettrans.OnPrintJobReady += new TransportEvent(OnPrintJobReady);
                _nettrans.Initialize();
            }
            catch (Exception ex)
            {
                LoggingClass.ShowError(ex);
            }
            #endregion

            try
            {
                TrialNoticeForm.ShowTrialMessage(true);
            }
            catch (Exception ex)
            {
                LoggingClass.ShowError(ex);
            }

            #region First Run

            // The wizard opens when the tutorial has not been read or no device has been
            // installed, unless FirstRunDisabled is set; for example, a user who has read the
            // tutorial but has no device still sees it.
            if (!Internals.Settings.Default.HasReadTutorial ||
                !Internals.Settings.Default.HasInstalledADevice)
            {
                if (!Internals.Settings.Default.FirstRunDisabled)
                {
                    // A separate STA thread lets the constructor return and Application.Run start
                    // while the modal dialog stays open; Windows Forms dialogs need an STA thread.
                    Thread t = new Thread(LaunchFirstRun);
                    t.SetApartmentState(ApartmentState.STA);
                    // Background, so an open wizard does not keep the process alive after Application.Exit
                    // (Mono's Exit does not end another thread's modal loop).
                    t.IsBackground = true;
                    t.Start();
                }
            }

            #endregion
        }

        private void LaunchFirstRun()
        {
            // ShowDialog runs its own message loop on this thread and returns when the wizard
            // closes, after which the form is disposed.
            using (FirstRunForm form = new FirstRunForm())
            {
                form.ShowDialog();
            }
        }

        void _wireless_timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            try
            {
                // This runs on a timer thread. If the transport failed to build, the field is null
                // and the catch builds and starts a new one in place of the old.
                _nettrans.Reset(true);
            }
            catch (NullReferenceException nex)
            {
                // The replacement repeats the constructor's three steps, attaching the handler
                // before Initialize; this rebuild sits outside any further try.
                LoggingClass.ShowError(nex);
                _nettrans?.Dispose();
                _nettrans = new NetworkTransport();
                _nettrans.OnPrintJobReady += new TransportEvent(OnPrintJobReady);
                _nettrans.Initialize();
            }
            catch (Exception ex)
            {
                // Any other failure is only logged, and the existing transport is kept for the
                // next tick.
                LoggingClass.ShowError(ex);
            }
        }

        void _license_timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            try
            {
                // Checked every 30 minutes; while activation is still needed, each tick starts a
                // new STA thread for SilentActivate, so the timer thread returns at once.
                if (LicenseClass.Default.LicenseNeedsToBeActivated)
                {
                    Thread t = new Thread(LicenseClass.Default.SilentActivate);
                    t.SetApartmentState(ApartmentState.STA);
                    t.Start();
                }
            }
            catch (Exception ex)
            {
                LoggingClass.ShowError(ex);
            }
        }

        void _notifyicon_BalloonTipClicked(object sender, EventArgs e)
        {
            try
            {
                // Each case clears the state first, so a later click with no new balloon shown
                // does nothing; a Printing balloon opens no form, and Nothing matches no case.
                switch (_bstate)
                {
                    case BalloonState.NewDevice:
                        _bstate = BalloonState.Nothing;
                        MobileClientInstaller.LaunchForm();
                        break;
                    case BalloonState.Printing:
                        _bstate = BalloonState.Nothing;
                        break;
                    case BalloonState.Expired:
                        _bstate = BalloonState.Nothing;
                        PurchaseActivePrint.LaunchForm();
                        break;
                    case BalloonState.ActivationNeeded:
                        _bstate = BalloonState.Nothing;
                        ManualActivation.LaunchForm();
                        break;
                }
            }
            catch (Exception ex)
            {
                LoggingClass.ShowError(ex);
            }
        }

        void SystemEvents_PowerModeChanged(object sender, PowerModeChangedEventArgs e)
        {
            try
            {
                // Suspend halts the network transport before sleep, and Resume calls Reset with no
                // argument, unlike the wireless timer's Reset(true); other power modes are
                // ignored.
                if (e.Mode == PowerModes.Suspend)
                {
                    LoggingClass.LogEvent("System suspending");
                    _nettrans.Suspend();
                }
                else if (e.Mode == PowerModes.Resume)
                {
                    LoggingClass.LogEvent("System resuming");
                    _nettrans.Reset();
                }
            }
            catch (Exception ex)
            {
                LoggingClass.ShowError(ex);
            }
        }

        #endregion

        #region Event Callbacks

        void OnPrintJobReady(object o, TransportEventArgs e)
        {
            try
            {
                // An expired license stops every job at this point: a trial shows the Expired
                // balloon and the threaded trial notice, any other license type asks for
                // activation, and the queued jobs are not printed.
                if (LicenseClass.Default.IsExpired)
                {
                    if (LicenseClass.Default.LicenseType == LicenseType.TrialVersion)
                    {
                        _bstate = BalloonState.Expired;
                        _notifyicon.ShowBalloonTip(5000, "ActivePrint - Trial Expired",
                                                   "Your free ActivePrint Trial Period has expired. You can find out how to continue using ActivePrint by clicking here.",
                                                   ToolTipIcon.Warning);
                        TrialNoticeForm.ShowThreadedTrialMessage();
                    }
                    else
                    {
                        _bstate = BalloonState.ActivationNeeded;
                        _notifyicon.ShowBalloonTip(5000, "ActivePrint - Product Activation Needed",
                                                   "Your ActivePrint license needs to be activated. Click here to activate your license online.",
                                                   ToolTipIcon.Warning);
                    }
                }
                else
                {
                    // The source is found by comparing the event type with each transport's
                    // TransportType. The null-conditional gives null when a transport failed to
                    // build, so that branch cannot match, and an event that matches neither prints
                    // nothing.
                    if (e.EventType == _astrans?.TransportType)
                    {
                        // The balloon is shown before PrintMe; PrintingBubble swallows its own
                        // errors, so a failed balloon does not stop printing.
                        PrintingBubble(e.PrintQueueClass.PrintJobs.Count, "ActiveSync");
                        e.PrintQueueClass.PrintMe();
                    }
                    else if (e.EventType == _nettrans?.TransportType)
                    {
                        PrintingBubble(e.PrintQueueClass.PrintJobs.Count, "TCP/IP Network");
                        e.PrintQueueClass.PrintMe();
                    }
                }
            }
            catch (Exception ex)
            {
                LoggingClass.ShowError(ex);
            }
        }

        void PrintingBubble(int count, string transport)
        {
            try
            {
                _bstate = BalloonState.Printing;

                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                // For example, three queued jobs from the network transport give "Printing 3
                // documents(s) via TCP/IP Network".
                sb.AppendFormat("Printing {0} documents(s) via {1}", count.ToString(), transport);
                _notifyicon.ShowBalloonTip(5000, "ActivePrint - Printing", sb.ToString(), ToolTipIcon.Info);
            }
            catch (Exception ex)
            {
                // Errors are discarded without logging, so a balloon failure never reaches the
                // caller's catch.
                ex.ToString();
            }
        }

        void _astrans_OnNewDeviceConnected(object sender, EventArgs e)
        {
            try
            {
                // Setting NewDevice means a click on this balloon opens the mobile client
                // installer.
                _bstate = BalloonState.NewDevice;
                _notifyicon.ShowBalloonTip(5000, "ActivePrint Mobile Client Not Installed",
                                           "The device currently connected to this system does not appear to have the ActivePrint Mobile Client installed. If you would like to install it, click this window.",
                                           ToolTipIcon.Info);
            }
            catch (Exception ex)
            {
                LoggingClass.ShowError(ex);
            }
        }

        #endregion

        #region Menu Events

        void Mnu_About_ActivePrint_System(object o, EventArgs e)
        {
            try
            {
                AboutBox.LaunchForm();
            }
            catch (Exception ex)
            {
                LoggingClass.ShowError(ex);
            }
        }

        void Mnu_ActivePrint_System_Tutorial(object o, EventArgs e)
        {
            try
            {
                WebLauncher.LaunchWebAddress(Properties.Resources.ActivePrintTutorial);
            }
            catch (Exception ex)
            {
                LoggingClass.ShowError(ex);
            }
        }

        void Mnu_ActivePrint_System_Control(object o, EventArgs e)
        {
            try
            {
                ActivePrintControlPanelForm.LaunchForm();
            }
            catch (Exception ex)
            {
                LoggingClass.ShowError(ex);
            }
        }

        void Mnu_MobileClient(object o, EventArgs e)
        {
            try
            {
                MobileClientInstaller.LaunchForm();
            }
            catch (Exception ex)
            {
                LoggingClass.ShowError(ex);
            }
        }

        void Mnu_WirelessAddresses(object o, EventArgs e)
        {
            try
            {
                MessageBox.Show(NetworkTransport.WirelessListeningString, "ActivePrint System Addresses",
                                MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (Exception ex)
            {
                LoggingClass.ShowError(ex);
            }
        }

        void Mnu_Purchase_ActivePrint(object o, EventArgs e)
        {
            try
            {
                PurchaseActivePrint.LaunchForm();
            }
            catch (Exception ex)
            {
                LoggingClass.ShowError(ex);
            }
        }

        void Mnu_ActivePrint_Registration(object o, EventArgs e)
        {
            try
            {
                LicenseClass.Default.ShowEnterKeyDialog();
            }
            catch (Exception ex)
            {
                LoggingClass.ShowError(ex);
            }
        }

        void Mnu_ActivePrintx5(object o, EventArgs e)
        {
            try
            {
                WebLauncher.LaunchWebAddress(Properties.Resources.ActivePrintx5ServiceSite);
            }
            catch (Exception ex)
            {
                LoggingClass.ShowError(ex);
            }
        }

        void Mnu_Manual_ActiveSync_Print(object o, EventArgs e)
        {
            try
            {
                // Does nothing when the ActiveSync transport failed to build. Only the NoPrintJobs
                // result gets a message; any other result shows nothing here.
                if (_astrans != null)
                {
                    if (_astrans.ManualPrint() == ManualPrintResult.NoPrintJobs)
                    {
                        MessageBox.Show("There are no print jobs queued on the connected device.", "ActivePrint",
                                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
            }
            catch (Exception ex)
            {
                LoggingClass.ShowError(ex);
            }
        }

        void Mnu_Shut_Down_ActivePrint_System(object o, EventArgs e)
        {
            try
            {
                string[] lines = new string[3];
                lines[0] =
                    "By shutting down the ActivePrint System you will not be able to print documents from your mobile device.";
                lines[1] = string.Empty;
                lines[2] = "Are you sure you want to shut down the ActivePrint System?";
                // The three strings go to MultiLineString.Convert with an empty one between the
                // warning and the question. Button2 makes No the default, so pressing Enter keeps
                // the system running.
                if (MessageBox.Show(MultiLineString.Convert( lines ), "Shut Down ActivePrint System?", MessageBoxButtons.YesNo,
                                MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    TrialNoticeForm.ShowTrialMessage(true);
                    // Exit ends the formless message loop in Main, whose using block then disposes
                    // this object.
                    Application.Exit();
                }
            }
            catch (Exception ex)
            {
                LoggingClass.ShowError(ex);
            }
        }

        #endregion
    }
}
