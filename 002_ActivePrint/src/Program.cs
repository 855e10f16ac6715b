/*
 * Chooses a mode from the first argument. With none, it turns integration on and runs the main
 * form; "Uninstall" turns integration off and resets settings, and "Install" turns it on. "Queue",
 * "SilentQueue" and "WirelessSend" read the file named by the second argument and send its name
 * and bytes through the classic or network transport. Any other argument does nothing.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

using ActivePrint.ActivePrintCore;

using ActivePrint.Forms;
using ActivePrint.Helpers;
using ActivePrint.Internals;
using ActivePrint.Transports;
using ActivePrint.Transports.Classic;
using ActivePrint.Transports.Network;


namespace ActivePrint
{
	class Program
	{
		[STAThread]
		public static void Main(string[] args)
		{
			try
			{
				string executable = Settings.Default.ActivePrintExecutable;

				if (args.Length == 0)
				{
					//start application...
					IntegrationClass.IntegrationEnabled = true;
					Application.Run(new MainForm());
				}
				else if (args[0] == "Uninstall")
				{
					IntegrationClass.IntegrationEnabled = false;
					Settings.ResetSettings();
				}
				else if (args[0] == "Install")
				{
					IntegrationClass.IntegrationEnabled = true;
				}
				else
				{
					string filename = args[1];

					//send the file...
					switch (args[0])
					{
						case "Queue":
							// Only a Success result shows the confirmation box; SilentQueue sends
							// the same way without one.
							if (ClassicTransport.Default.SendOneFile(Path.GetFileName(filename), FileEx.ReadAllBytes(filename)) == TransportResult.Success)
							{
								MessageBox.Show("\"" + Path.GetFileName(args[1]) + "\" has been successfully queued in ActivePrint.",
												"SUCCESS",
												MessageBoxButtons.OK,
												MessageBoxIcon.Asterisk,
												MessageBoxDefaultButton.Button1);
							}
							break;

						case "WirelessSend":
							NetworkTransport.Default.SendOneFile(Path.GetFileName(filename), FileEx.ReadAllBytes(filename));
							break;

						case "SilentQueue":
							ClassicTransport.Default.SendOneFile(Path.GetFileName(filename), FileEx.ReadAllBytes(filename));
							break;

						default:
							break;
					}
				}
			}
			catch (Exception ex)
			{
				// An exception whose message mentions InTheHand launches apmcinstall.exe from the
				// directory in the calling assembly's CodeBase. Any other exception, including a
				// missing second argument, goes to ErrorHandler.
				if (ex.Message.IndexOf("InTheHand") != -1) //assembly missing...
				{
					ProcessEx.Execute(Path.Combine(Path.GetDirectoryName(Assembly.GetCallingAssembly().GetName().CodeBase), "apmcinstall.exe"));
				}
				else
				{
					ErrorHandler.ShowError(ex);
				}
			}
		}
	} // end class
} // end namespace
