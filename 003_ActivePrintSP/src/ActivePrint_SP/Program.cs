/*
 * Command-line entry point: with no arguments it opens MainForm, and otherwise the first argument
 * chooses an action. "Uninstall" resets stored settings and "Install" does nothing. "Queue" and
 * "SilentQueue" read the file named by the second argument and pass its name and bytes to the
 * classic transport, while "WirelessSend" sends them through the network transport. Any exception
 * goes to ErrorHandler.ShowError.
 */
using System;
using System.Windows.Forms;
using System.IO;

using ActivePrint_SP.Transports.Classic;
using ActivePrint_SP.Transports.Network;
using ActivePrint_SP.Forms;
using ActivePrint_SP.Helpers;
using ActivePrint_SP.Internals;

namespace ActivePrint_SP
{
    class Program
    {
        [MTAThread()]
        public static void Main(string[] args)
        {
            try
            {
                if (args.Length == 0)
                {
                    Application.Run(new MainForm());
                }
                else
                {
                    if (args[0] == "Uninstall")
                    {
                        ActivePrint_SP.Internals.Settings.ResetSettings();
                    }
                    else if (args[0] == "Install")
                    {
                    }
                    else
                    {
                        // The second argument is read for every command other than Uninstall and
                        // Install, so any other command given without a path throws here and ends
                        // in ErrorHandler. An unrecognised command with a path does nothing.
                        string fullname = args[1];

                        if (args[0] == "Queue")
                        {
                            ActivePrint_SP.Transports.Classic.ClassicTransport transport = ClassicTransport.Default;

                            byte[] fileBytes = FileEx.ReadAllBytes(fullname);

                            // Only Queue shows a confirmation message; WirelessSend and
                            // SilentQueue show nothing on success.
                            if (transport.SendOneFile(Path.GetFileName(fullname), fileBytes) == Transports.TransportResult.Success)
                            {
                                MessageBox.Show("\"" + Path.GetFileName(args[1]) + "\"" + " has been successfully queued in ActivePrint.", "SUCCESS", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                            }
                        }
                        else if (args[0] == "WirelessSend")
                        {
                            ActivePrint_SP.Transports.Network.NetworkTransport transport = NetworkTransport.Default;

                            byte[] fileBytes = FileEx.ReadAllBytes(fullname);

                            // The transport result is not checked, so a failed send shows nothing.
                            transport.SendOneFile(Path.GetFileName(fullname), fileBytes);
                        }
                        else if (args[0] == "SilentQueue")
                        {
                            ActivePrint_SP.Transports.Classic.ClassicTransport transport = ClassicTransport.Default;

                            byte[] fileBytes = FileEx.ReadAllBytes(fullname);

                            transport.SendOneFile(Path.GetFileName(fullname), fileBytes);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                ErrorHandler.ShowError(e);
            }
        }
    }
}
