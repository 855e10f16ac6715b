using System;
using ActivePrintSystem.Transports;
using ActivePrintSystem.Helpers;
using ActivePrintSystem.ActivePrintCore;
using ActivePrintSystem.Internals;

namespace ActivePrintSystem.Transports.Network
{
    /// <summary>
    /// The Wireless Listener Transport
    /// </summary>
    /// <remarks>The Wireless Listener Transport is used to listen
    /// for and process wireless printing</remarks>
    internal class NetworkTransport : TransportClass
    {


        /// <summary>
        /// Called when a print queue is ready to be printed
        /// </summary>
        public override event ActivePrintSystem.Transports.TransportEvent OnPrintJobReady;

        /// <summary>
        /// The NetworkSystem instance this transport uses
        /// </summary>
        private NetworkSystem _netsys;

        /// <summary>
        /// Causes OnPrintJobReady to be fired
        /// </summary>
        /// <remarks>This method is how the Transport signals the ActivePrint system to print a job
        /// from a transport</remarks>
        protected override void FireOnPrintJobReady(string type, 
            string identifier, ActivePrintSystem.ActivePrintCore.PrintQueueClass queue)
        {
            // The sender is a new object each time, not this transport, so handlers cannot tell
            // the source by the sender. The identifier passed on is always empty.
            if (OnPrintJobReady != null)
                OnPrintJobReady(new object(), new TransportEventArgs(type, identifier, queue));
        }


        /// <summary>
        /// Instance constructor for the NetworkTransport
        /// </summary>
        /// <return>None, since this is a constructor</return>
        /// <remarks>It initializes the TransportClass derived class.
        /// Do not use this method to start the TransportClass. Instead, use the Initialize() method.
        /// </remarks>
        public NetworkTransport()
            : base()
        {
            // The port is read once when the transport is built; later changes take effect only
            // through Reset.
            _netsys = new NetworkSystem(ActivePrintSystem.Internals.Settings.Default.WirelessListenerPort);
            _netsys.OnPrintJobReady += new TransportEvent(_netsys_OnPrintJobReady);
        }

        /// <summary>
        /// The NetworkSystem.OnPrintJobReady event handler
        /// </summary>
        /// <remarks>Redirects the topmost event to the caller of the TransportClass</remarks>
        private void _netsys_OnPrintJobReady(object o, TransportEventArgs e)
        {
            // Replaces the inner type with this transport's type name and passes an empty
            // identifier.
            FireOnPrintJobReady(TransportType, String.Empty, e.PrintQueueClass);
        }

        /// <summary>
        /// Returns the type name of the TransportClass derived class
        /// </summary>
        public override string TransportType
        {
            get
            {
                return "NetworkTransport";
            }
        }

        /// <summary>
        /// Starts the NetworkTransport
        /// </summary>
        public override void Initialize()
        {
            _netsys.Start();
        }

        /// <summary>
        /// Manual print method, not used.
        /// </summary>
        /// <returns>Always ManualPrintResult.NotSupported, since this Transport doesn't support manual queueing.</returns>
        public override ActivePrintSystem.Transports.ManualPrintResult ManualPrint()
        {
            return ManualPrintResult.NotSupported;
        }

        /// <summary>
        /// Suspends the NetworkTransport
        /// </summary>
        public override void Suspend()
        {
            _netsys.Stop();
        }

        /// <summary>
        /// Resets the network transport
        /// </summary>
        public override void Reset()
        {
            // Stops, then reads the port, then starts; the port is changed only while stopped.
            // Start listens only while wireless printing is enabled in the settings.
            _netsys.Stop();
            _netsys.Port = ActivePrintSystem.Internals.Settings.Default.WirelessListenerPort;
            _netsys.Start();
        }

        /// <summary>
        /// Resets the network transport if the listening state or the port
        /// differ from the settings
        /// </summary>
        /// <param name="checkportsettings">Not used</param>
        public void Reset(bool checkportsettings)
        {
            // Does nothing when both the listening state and the port already match the settings.
            // When the state differs, Reset stops the listener and starts it again if enabled.
            if (ActivePrintSystem.Internals.Settings.Default.WirelessPrintingEnabled != _netsys.IsListening)
            {
                Reset();
                return;
            }
            // Only reached when the listening state already matches.
            if (ActivePrintSystem.Internals.Settings.Default.WirelessListenerPort != _netsys.Port)
            {
                Reset();
            }
        }

        /// <summary>
        /// Disposes the NetworkTransport
        /// </summary>
        public override void Dispose()
        {
            _netsys.Stop();
        }


        /// <summary>
        /// Returns the host name and all of the machine's IP addresses
        /// </summary>
        public static string[] WirelessAddresses
        {
            get
            {
                // Get the machine's addresses
                System.Collections.ArrayList addrs = new System.Collections.ArrayList();
                System.Net.IPHostEntry host =
                    System.Net.Dns.GetHostEntry(System.Net.Dns.GetHostName());

                // The host name always comes first, then each address in the order DNS returns it.
                // With one IPv4 and one IPv6 address, the array holds three strings.
                int addressCount = host.AddressList.Length;

                addrs.Add(System.Net.Dns.GetHostName());

                if (addressCount > 0)
                    foreach (System.Net.IPAddress address in host.AddressList)
                    {
                        addrs.Add(address.ToString());
                    }

                return addrs.ToArray(typeof(string)) as string[];
            }
        }

        /// <summary>
        /// A header line, a blank line, then one line per entry of WirelessAddresses. Each read
        /// repeats the DNS lookups.
        /// </summary>
        public static string WirelessListeningString
        {
            get
            {
                System.IO.StringWriter writer = new System.IO.StringWriter();
                writer.WriteLine("The ActivePrint System is listening on the following addresses:");
                writer.WriteLine();

                foreach (string address in WirelessAddresses)
                {
                    writer.WriteLine(address);
                }

                return writer.GetStringBuilder().ToString();
            }
        }
    }
}
