/*
 * Receives print jobs over TCP. A background STA thread binds a listener on every interface,
 * accepts one connection and reads a command, then binds a fresh listener for the next connection.
 * A "print" connection is handed to its own thread, which authenticates a device identifier, reads
 * a size message and then that many raw bytes, and raises OnPrintJobReady with the loaded queue.
 * Text messages are UTF-16 little-endian and end in character 3, as Write sends and Read expects.
 * The listener thread sets and clears _islistening, and Stop polls it after sending a loopback
 * shutdown.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Net;
using System.Text;
using System.Threading;
using ActivePrintSystem.Helpers;
using ActivePrintSystem.ActivePrintCore;

namespace ActivePrintSystem.Transports.Network
{
    class NetworkSystem:IDisposable
    {
        #region events

        public event TransportEvent OnPrintJobReady;
        protected void FireOnPrintJobReady(string type, string identifier, PrintQueueClass queue)
        {
            if (OnPrintJobReady != null)
            {
                // Raised on the thread that made this system (the tray's message loop), where the
                // printing balloon can show; without such a loop, on the client's thread.
                TransportEventArgs e = new TransportEventArgs(type, identifier, queue);
                if (this._context != null)
                    this._context.Post(delegate { OnPrintJobReady(new object(), e); }, null);
                else
                    OnPrintJobReady(new object(), e);
            }
        }

        #endregion

        #region members
        private bool _islistening;
        private int _port;
        /// <summary>
        /// Captured when the constructor runs, so it belongs to the constructing thread; it is null
        /// if that thread has no context.
        /// </summary>
        private SynchronizationContext _context = SynchronizationContext.Current;
        #endregion
        #region constructors
        public NetworkSystem(int port)
        {
            this._port = port;
        }
        #endregion

        #region properties

        /// <summary>
        /// A new value takes effect at the next listener bind and is also the port Stop connects
        /// to.
        /// </summary>
        public int Port
        {
            get { return this._port; }
            set { this._port = value; }
        }

        public bool IsListening
        {
            get { return this._islistening; }
        }

        #endregion

        #region methods

        public void Dispose()
        {
            Stop();
        }

        /// <summary>
        /// Reads two bytes, one UTF-16 character, at a time until the bytes 3 and 0 arrive, then
        /// decodes everything before them. The 512-byte buffer allows at most 255 characters before
        /// the terminator. A longer message, a closed connection or a lone byte returns an empty
        /// string. Example: "print" arrives as 10 bytes plus 3 and 0, which leaves resultLength at
        /// 10.
        /// </summary>
        private static string Read(NetworkStream n)
        {
            byte[] result = new byte[512];
            int resultLength = 0;
            while (true)
            {
                if (resultLength + 2 > result.Length)
                {
                    return string.Empty;
                }

                int bytesRead = n.Read(result, resultLength, 2);
                // A socket may deliver the two bytes of a character in two reads.
                if (bytesRead == 1)
                    bytesRead += n.Read(result, resultLength + 1, 1);
                if (bytesRead != 2)
                {
                    return string.Empty;
                }

                //End of message = character 3 and null
                if (result[resultLength] == 3 && result[resultLength + 1] == 0)
                    break;

                resultLength += bytesRead;
            }

            UnicodeEncoding enc = new UnicodeEncoding();

            int len = enc.GetCharCount(result, 0, resultLength);
            char[] chars = new char[len];
            enc.GetChars(result, 0, resultLength, chars, 0);
            return new string(chars);
        }

        private static void Write(NetworkStream n, string s)
        {
            // Character 3 encodes as the bytes 3 and 0 in little-endian UTF-16, which is the
            // terminator Read looks for; GetBytes adds no byte order mark.
            s += new string((char)3, 1);
            UnicodeEncoding enc = new UnicodeEncoding();

            byte[] msg = enc.GetBytes(s);
            n.Write(msg, 0, msg.Length);
            n.Flush();
        }

        /// <summary>
        /// Returns null for a negative count or when the stream ends early, and a count of 0 gives
        /// an empty array. Reads in chunks of at most 81920 bytes, so 200000 bytes take at least
        /// three reads.
        /// </summary>
        private static byte[] ReadBinary(NetworkStream n, int numbytes)
        {
            if (numbytes < 0)
            {
                return null;
            }

            int nRead = 0;
            byte[] buffer = new byte[Math.Min(numbytes, 81920)];
            using (MemoryStream bytes = new MemoryStream())
            {
                while (nRead < numbytes)
                {
                    int bytesRead = n.Read(buffer, 0, Math.Min(buffer.Length, numbytes - nRead));
                    if (bytesRead == 0)
                    {
                        return null;
                    }
                    bytes.Write(buffer, 0, bytesRead);
                    nRead += bytesRead;
                }
                return bytes.ToArray();
            }
        }

        private static void WriteBinary(NetworkStream n, byte[] b)
        {
            n.Write(b, 0, b.Length);
            n.Flush();
        }

        public void Start()
        {
            // Each call starts a new listener thread; nothing starts while wireless printing is
            // disabled in settings.
            if (ActivePrintSystem.Internals.Settings.Default.WirelessPrintingEnabled)
            {
                Thread t = new Thread(NetworkThread);
                t.SetApartmentState(ApartmentState.STA);
                t.Start();
            }
        }

        public void Stop()
        {
            // Returns at once if no listener thread is running. Connection failures, such as
            // reaching the port while no listener is bound between jobs, are swallowed, and the
            // loop tries again.
            while (this._islistening)
            {
                try
                {
                    TcpClient client = new TcpClient();
                    client.Connect(IPAddress.Loopback, this._port);
                    Write(client.GetStream(), "shutdown");
                    client.Close();
                    // The listener thread clears the flag once its port is free again. A shutdown
                    // that reached a listener as it was being replaced after a job is lost, so it
                    // is sent again.
                    for (int i = 0; i < 100 && this._islistening; i++)
                        Thread.Sleep(10);
                }
                catch (Exception E) { E.ToString(); }
            }
        }

        private void NetworkThread()
        {
            try
            {
                while (true)
                {
                    // Set before each bind and cleared after each handled connection; a false
                    // return from NetworkListner ends the loop.
                    this._islistening = true;
                    if (!NetworkListner())
                        break;
                    this._islistening = false;
                }
            }
            catch (Exception E)
            {
                LoggingClass.ShowError(E);
            }
            finally
            {
                // Not listening any more, so Reset(true) starts a new listener when asked to.
                this._islistening = false;
            }
        }

        /// <summary>
        /// Handles exactly one connection per listener and stops the listener in finally, so the
        /// port stays unbound until the next call binds it again. True means keep listening and
        /// false means stop. A failure to bind throws out to NetworkThread, which logs it and ends.
        /// </summary>
        private bool NetworkListner()
        {
            TcpListener listner = new TcpListener(IPAddress.Any, this._port);

            listner.Start();

            TcpClient client = listner.AcceptTcpClient();

            try
            {
                string command = Read(client.GetStream());
                if (command == "print")
                {
                    Thread t = new Thread(ClientHandler);
                    t.SetApartmentState(ApartmentState.STA);
                    t.Start(client);
                    // The handler thread takes ownership of the client and closes it, so the
                    // client is not closed here.
                    return true;
                }
                else if (command == "shutdown" && IPAddress.IsLoopback(((IPEndPoint)client.Client.RemoteEndPoint).Address))
                {
                    // Only Stop, on this machine, ends the listener.
                    client.Close();
                    return false;
                }                    
                else
                {
                    // Unknown commands, including an empty string from a failed read, and a
                    // shutdown from another machine are closed and ignored.
                    client.Close();
                    return true;
                }
            }
            catch (Exception E)
            {
                ActivePrintSystem.Helpers.LoggingClass.ShowError(E);
                client.Close();
                return true;
            }
            finally
            {
                listner.Stop();
            }

        }

        private void ClientHandler(object data)
        {
            TcpClient client = (TcpClient)data;

            try
            {
                // The order is fixed: identifier, reply, size text, then exactly that many raw
                // bytes.
                string uid = Read(client.GetStream());
                if (NetworkSystem.CheckIndentifier(uid))
                {
                    Write(client.GetStream(), "authentication succeeded");
                    string jobsize = Read(client.GetStream());
                    // int.Parse throws on non-numeric text; the exception is logged and the client
                    // is closed in finally.
                    int numberbytes = int.Parse(jobsize);
                    byte[] queueData = ReadBinary(client.GetStream(), numberbytes);
                    // Null means a negative size or a connection that ended early, and then no
                    // event is raised.
                    if (queueData != null)
                        this.FireOnPrintJobReady("NetworkTransport",string.Empty,
                            PrintQueueClass.LoadQueue(queueData));
                }
                else
                {
                    Write(client.GetStream(), "authentication failed");
                }
            }
            catch (Exception E)
            {
                LoggingClass.ShowError(E);
            }
            finally
            {
                client.Close();
            }
        }

        private static bool CheckIndentifier(string id)
        {
            // With security disabled, every identifier passes, including an empty one from a
            // failed read; otherwise AuthorizedDevices decides.
            if (!ActivePrintSystem.Internals.Settings.Default.WirelessSecurityEnabled)
                return true;
            else
                return ActivePrintSystem.Helpers.AuthorizedDevices.DeviceIsAuthorized(id);
        }


        #endregion
    }
}
