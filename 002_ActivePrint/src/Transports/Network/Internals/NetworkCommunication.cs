using System;
using System.Text;
using System.Net.Sockets;
using System.Net;

namespace ActivePrint.Transports.Network.Internals
{
    class NetworkCommunication
    {
        /// <summary>
        /// Reads one ETX-terminated UTF-16 message. Returns an empty string whenever a step yields
        /// fewer than two bytes, for example when the peer closes the connection.
        /// </summary>
        private static string Read(NetworkStream n)
        {
            byte[] buff = new byte[512];
            int read = 0;
            int total = 0;
            while (true)
            {                
                // Reading two bytes at a time keeps every check aligned on a UTF-16 code unit, so
                // the terminator is only matched at a character boundary.
                read = n.Read(buff, total, 2);
                if (read == 2) //NULL and ETX makes 2 chars
                {
                    //Check the two bytes just read for the ETX terminator.
                    if (buff[total] == 0x03 && buff[total + 1] == 0x0) //We're done
                        break;
                }
                else //Client closed no? Error!
                {
                    return String.Empty;
                }
                // The terminator pair is never added to total, so it stays out of the decoded
                // text. Example: "ok" arrives as 6 bytes, total ends at 4, giving 2 chars.
                total += read;
            }
            //Fire up the encoder
            UnicodeEncoding e = new UnicodeEncoding();
            int numchars = e.GetCharCount(buff, 0, total);
            char[] chars = new char[numchars];
            e.GetChars(buff, 0, total, chars, 0);
            return new String(chars);
        }
        private static void Write(NetworkStream n, string s)
        {
            // The server splits messages on this char. With UnicodeEncoding it goes out as 0x03
            // 0x00, the pair Read looks for. "print" becomes 6 chars, 12 bytes.
            s += (new string((char)0x03, 1)); //Yep really. ETX character.
            UnicodeEncoding encoder = new UnicodeEncoding();
            byte[] opString = encoder.GetBytes(s);
            n.Write(opString, 0, opString.Length);
            n.Flush();


        }
        private static byte[] ReadBinary(NetworkStream n, int numbytes)
        {
            int total=0;
            byte[] buff = new byte[numbytes];
            while (total < numbytes)
            {
                // One Read can return fewer bytes than asked, so loop until numbytes are in. Zero
                // means the stream ended early, and null is returned.
                int read = n.Read(buff, total, numbytes-total);
                if (read == 0)
                    return null;
                total += read;
            }
            return buff;
        }
        private static void WriteBinary(NetworkStream n, byte[] b)
        {
            n.Write(b, 0, b.Length);
            n.Flush();
        }
        /// <summary>
        /// This is where programs should call to send prints to the ActivePrint server
        /// </summary>
        public static bool SendPrintJob(NetworkEvent receiver,ActivePrintCore.PrintQueueClass pqc, string server, int port)
        {
            TcpClient client = new TcpClient();
            try
            {
                //Attempt to connect to the server.
                FireEvent(receiver, new NetworkEventArgs("Connecting to server..."));
                if (NetworkCommunication.IsAnIpAddress(server))
                    client.Connect(System.Net.IPAddress.Parse(server), port);
                else
                    client.Connect(server, port);
                FireEvent(receiver, new NetworkEventArgs("Connected, authenticating..."));
                //Yippie! Connected. Send the server a mesage authenticating this device.
                Write(client.GetStream(), "print");
                Write(client.GetStream(), ActivePrint.Internals.Settings.Default.Signature);
                // An empty reply from a closed connection fails this comparison and is reported as
                // an authentication failure.
                string authresult = Read(client.GetStream());
                if (authresult == "authentication succeeded")
                {
                    FireEvent(receiver, new NetworkEventArgs("Sending print jobs to server..."));
                    //Yeah the signature has been recognized. Send the print jobs now.
                    byte[] data = pqc.XMLData;
                    Write(client.GetStream(), data.Length.ToString());
					WriteBinary(client.GetStream(), data);
                    FireEvent(receiver, new NetworkEventArgs("Print jobs sent"));
                    // Returns true once the bytes are written. No reply from the server is read.
                    return true;

                }
                else
                {
                    FireEvent(receiver, new NetworkEventArgs("Authentication failed. Device not authorized to print on specified server."));
                    return false;
                }
            }
            catch (SocketException ex)
            {
                ex.ToString();
                // Connect failures raise SocketException and land here. Other errors fall through
                // to the general handler below.
                FireEvent(receiver, new NetworkEventArgs("Could not connect to the ActivePrint System Server. Make sure that both this device and your desktop/laptop are connected to the network."));
                return false;
            }
            catch (Exception ex)
            {
                ex.ToString();
                FireEvent(receiver, new NetworkEventArgs("Failure on send. " + ex.Message));
                return false;
            }
            finally
            {
                // Runs on every path, so the socket is closed after success, failure or exception.
                client.Close();
            }
        }

        private static void FireEvent(NetworkEvent receiver, NetworkEventArgs e)
        {
            //Only fire when something is receiving the events.
            if (receiver != null)
                receiver(new object(), e);
        }
        public delegate void NetworkEvent(object o, NetworkEventArgs e);

        public class NetworkEventArgs
        {
            System.Text.StringBuilder _msg;
            public string Message{get{return _msg.ToString();}}
            public NetworkEventArgs(string msg)
            {
                _msg = new StringBuilder(msg);
            }
        }
        /// <summary>
        /// A utility function that will test to see if a string is an ip address. If true an ip address can be obtained by calling IPAddress.Parse.
        /// If true it is an ip address if not it is a dns name.
        /// </summary>
        private static bool IsAnIpAddress(string address)
        {
            // Any parse failure gives false, so the name goes to the DNS-resolving Connect
            // overload.
            try
            {
                IPAddress.Parse(address);
                return true;
            }
            catch(Exception e)
            {
                e.Message.ToString(); 
                return false; 
            }
        }
    }
}
