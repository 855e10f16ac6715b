using System;
using System.IO;
using System.Drawing.Printing;
using OpenNETCF.Desktop.Communication;
using ActivePrintSystem.Transports;
using ActivePrintSystem.Helpers;
using ActivePrintSystem.ActivePrintCore;
using ActivePrintSystem.Internals;

namespace ActivePrintSystem.Transports.ActiveSync
{
    /// <summary>
    /// The ActiveSync Transport
    /// </summary>
    /// <remarks>The ActiveSync Transport watches for a mobile device connected over ActiveSync and
    /// takes the print queue the ActivePrint Mobile Client left on it</remarks>
    internal class ActiveSyncTransport : TransportClass
    {
        /// <summary>
        /// Called when a print queue is ready to be printed
        /// </summary>
        public override event ActivePrintSystem.Transports.TransportEvent OnPrintJobReady;

        /// <summary>
        /// Called when a device without the ActivePrint Mobile Client connects
        /// </summary>
        public event EventHandler OnNewDeviceConnected;

        /// <summary>
        /// The folder of the ActivePrint Mobile Client on the device
        /// </summary>
        private const string ClientDirectory = "\\Program Files\\ActivePrint";

        /// <summary>
        /// The print queue the ActivePrint Mobile Client keeps beside its executable
        /// </summary>
        private const string QueueFile = ClientDirectory + "\\printqueueclass.xml";

        /// <summary>
        /// The settings key of the ActivePrint Mobile Client in the device registry
        /// </summary>
        private const string ClientSettingsKey = "Software\\ActivePrint";

        /// <summary>
        /// The RAPI connection that watches for the device; null while not watching
        /// </summary>
        private RAPI _rapi;

        /// <summary>
        /// Causes OnPrintJobReady to be fired
        /// </summary>
        protected override void FireOnPrintJobReady(string type,
            string identifier, ActivePrintSystem.ActivePrintCore.PrintQueueClass queue)
        {
            if (OnPrintJobReady != null)
                OnPrintJobReady(this, new TransportEventArgs(type, identifier, queue));
        }

        /// <summary>
        /// Instance constructor for the ActiveSyncTransport
        /// </summary>
        /// <remarks>Do not use this method to start the TransportClass. Instead, use the Initialize() method.
        /// </remarks>
        public ActiveSyncTransport()
            : base()
        {
        }

        /// <summary>
        /// Returns the type name of the TransportClass derived class
        /// </summary>
        public override string TransportType
        {
            get
            {
                return "ActiveSyncTransport";
            }
        }

        /// <summary>
        /// Starts watching for devices when ActiveSync printing is enabled
        /// </summary>
        public override void Initialize()
        {
            if (!Settings.Default.ActiveSyncPrintingEnabled)
                return;
            _rapi = new RAPI();
            _rapi.ActiveSyncActive += new ActiveHandler(_rapi_ActiveSyncActive);
        }

        /// <summary>
        /// The device connected: takes its print jobs, or reports a device without the client
        /// </summary>
        private void _rapi_ActiveSyncActive()
        {
            try
            {
                LoggingClass.LogEvent("ActiveSync device connected");
                ManualPrint();
            }
            catch (Exception ex)
            {
                LoggingClass.ShowError(ex);
            }
        }

        /// <summary>
        /// Takes the print queue from the connected device
        /// </summary>
        /// <returns>NotAvailable when no device with the client is connected or ActiveSync printing is
        /// disabled, NoPrintJobs when its queue is empty, else PrintJobEventFired.</returns>
        public override ActivePrintSystem.Transports.ManualPrintResult ManualPrint()
        {
            if (!Settings.Default.ActiveSyncPrintingEnabled)
                return ManualPrintResult.NotAvailable;

            using (RAPI rapi = new RAPI())
            {
                if (!rapi.DevicePresent)
                    return ManualPrintResult.NotAvailable;

                if (!rapi.DeviceFileExists(ClientDirectory))
                {
                    if (OnNewDeviceConnected != null)
                        OnNewDeviceConnected(this, EventArgs.Empty);
                    return ManualPrintResult.NotAvailable;
                }

                // The client prints on the desktop's printers, so it gets their names.
                System.Collections.ArrayList printers = new System.Collections.ArrayList();
                foreach (string printer in PrinterSettings.InstalledPrinters)
                    printers.Add(printer);
                CERegistryKey key = CERegistry.CurrentUser.CreateSubKey(ClientSettingsKey);
                key.SetValue("Printers", printers.ToArray(typeof(string)));
                key.SetValue("DefaultPrinter", Settings.Default.DefaultActivePrintPrinter);
                key.Close();

                if (!rapi.DeviceFileExists(QueueFile))
                    return ManualPrintResult.NoPrintJobs;

                // The queue is taken, then left empty on the device.
                string local = Path.GetTempFileName();
                PrintQueueClass queue;
                try
                {
                    rapi.CopyFileFromDevice(local, QueueFile, true);
                    queue = PrintQueueClass.LoadQueue(File.ReadAllBytes(local));
                    File.WriteAllBytes(local, new PrintQueueClass().XMLData);
                    rapi.CopyFileToDevice(local, QueueFile, true);
                }
                finally
                {
                    File.Delete(local);
                }

                if (queue.PrintJobs.Count == 0)
                    return ManualPrintResult.NoPrintJobs;

                FireOnPrintJobReady(TransportType, String.Empty, queue);
                return ManualPrintResult.PrintJobEventFired;
            }
        }

        /// <summary>
        /// Stops watching for devices
        /// </summary>
        public override void Suspend()
        {
            if (_rapi != null)
                _rapi.Dispose();
            _rapi = null;
        }

        /// <summary>
        /// Restarts watching for devices as the settings say
        /// </summary>
        public override void Reset()
        {
            Suspend();
            Initialize();
        }

        /// <summary>
        /// Disposes the ActiveSyncTransport
        /// </summary>
        public override void Dispose()
        {
            Suspend();
        }
    }
}
