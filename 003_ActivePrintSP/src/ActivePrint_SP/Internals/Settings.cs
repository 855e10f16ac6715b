using System;
using System.Collections.Specialized;
using System.IO;
using Microsoft.Win32;
using System.Reflection;
using ActivePrint_SP.ActivePrintCore;
using ActivePrint_SP.Helpers;

namespace ActivePrint_SP.Internals
{
    /// <summary>
    /// The client's settings, kept in the device registry under HKCU\Software\ActivePrint, where the
    /// desktop also writes the printers it offers. Booleans are stored as "True" or "False"
    /// strings. The print queue is kept as printqueueclass.xml beside the executable.
    /// </summary>
    internal class Settings
    {
        public static Settings Default
        {
            // Each access returns a new stateless instance; every read goes to the registry.
            get { return new Settings(); }
        }

        private Settings()
        {
        }

        private static RegistryKey ActivePrintRoot
        {
            get { return Registry.CurrentUser.CreateSubKey(@"Software\ActivePrint"); }
        }

        private static RegistryKey WirelessServersRoot
        {
            get { return Registry.CurrentUser.CreateSubKey(@"Software\ActivePrint\WirelessServers"); }
        }

        /// <summary>
        /// Keys are closed after each use, so a value the desktop wrote meanwhile is read.
        /// </summary>
        private static object GetValue(RegistryKey key, string name, object defaultValue)
        {
            using (key)
                return key.GetValue(name, defaultValue);
        }

        private static void SetValue(RegistryKey key, string name, string value)
        {
            using (key)
                key.SetValue(name, value, RegistryValueKind.String);
        }

        private static string QueuePath
        {
            get { return Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "printqueueclass.xml"); }
        }

        /// <summary>
        /// Removes every stored setting, the server list included. Other subkeys stay: on a
        /// machine that is also the desktop, the desktop's settings live below this key.
        /// </summary>
        public static void ResetSettings()
        {
            using (RegistryKey key = ActivePrintRoot)
            {
                foreach (string name in key.GetValueNames())
                    key.DeleteValue(name, false);
                key.DeleteSubKeyTree("WirelessServers", false);
            }
        }

        #region Print Queue

        /// <summary>
        /// The saved queue, read on every access; an empty queue when none has been saved.
        /// </summary>
        public PrintQueueClass PrintQueueClass
        {
            get
            {
                if (!File.Exists(QueuePath))
                    return new PrintQueueClass();
                return PrintQueueClass.LoadQueue(FileEx.ReadAllBytes(QueuePath));
            }
        }

        public void SaveQueueClass(PrintQueueClass pqc)
        {
            FileEx.WriteAllBytes(QueuePath, pqc.XMLData);
        }

        #endregion

        #region Settings

        /// <summary>
        /// The device's security key, which the desktop checks before it accepts wireless print
        /// jobs. Made on first read, then kept.
        /// </summary>
        public string Signature
        {
            get
            {
                string signature = (string)GetValue(ActivePrintRoot, "Signature", string.Empty);
                if (signature == string.Empty)
                {
                    signature = Guid.NewGuid().ToString();
                    SetValue(ActivePrintRoot, "Signature", signature);
                }
                return signature;
            }
        }

        public bool TutorialHasBeenRead
        {
            get
            {
                return bool.Parse((string)GetValue(ActivePrintRoot, "TutorialHasBeenRead", bool.FalseString));
            }
            set
            {
                SetValue(ActivePrintRoot, "TutorialHasBeenRead", value.ToString());
            }
        }

        /// <summary>
        /// The desktop's installed printers, written by the desktop over ActiveSync; empty until then.
        /// </summary>
        public string[] Printers
        {
            get { return (string[])GetValue(ActivePrintRoot, "Printers", new string[0]); }
        }

        /// <summary>
        /// The desktop's ActivePrint default printer; empty until the desktop has written it.
        /// </summary>
        public string DefaultPrinter
        {
            get { return (string)GetValue(ActivePrintRoot, "DefaultPrinter", string.Empty); }
        }

        #endregion

        #region Wireless Servers

        /// <summary>
        /// Desktop address to port (as text), in the order the registry lists them.
        /// </summary>
        public NameValueCollection WirelessServers
        {
            get
            {
                NameValueCollection servers = new NameValueCollection();
                using (RegistryKey key = WirelessServersRoot)
                    foreach (string address in key.GetValueNames())
                        servers.Add(address, (string)key.GetValue(address));
                return servers;
            }
        }

        /// <summary>
        /// Adds a server, or sets the port of one already in the list.
        /// </summary>
        public void AddServer(string address, int port)
        {
            SetValue(WirelessServersRoot, address, port.ToString());
        }

        public void DeleteServer(string address)
        {
            using (RegistryKey key = WirelessServersRoot)
                key.DeleteValue(address, false);
        }

        #endregion
    }
}
