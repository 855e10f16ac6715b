/*
 * Sends the client's queue to the desktop program's transports running in this same process, and
 * checks what they receive. Desktop points a NetworkTransport at a local port, runs the client
 * action, waits up to five seconds for a queue and then stops the listener. The ActiveSync test
 * instead lets an ActiveSyncTransport read a client copy laid out under a temp folder. Other tests
 * cover the server list, the WirelessSend verb and export to a storage card folder. Each network
 * test uses its own port, and the constructor empties the client queue and turns desktop wireless
 * security off.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using ActivePrint.Forms;
using ActivePrint.Transports.Classic;
using ActivePrint.Transports.Network.Forms;
using ActivePrint.Transports.Network.Internals;
using ActivePrintSystem.Helpers;
using ActivePrintSystem.Transports;
using ActivePrintSystem.Transports.ActiveSync;
using Xunit;
using ClientSettings = ActivePrint.Internals.Settings;
using DesktopQueue = ActivePrintSystem.ActivePrintCore.PrintQueueClass;
using DesktopSettings = ActivePrintSystem.Internals.Settings;
using NetworkTransport = ActivePrintSystem.Transports.Network.NetworkTransport;
using static ActivePrint.Tests.ActivePrintTests;

namespace ActivePrint.Tests
{
	/// <summary>
	/// The client's print jobs sent to the desktop (004's own transports, on this machine).
	/// </summary>
	public class SendPrintJobsTests
	{
		public SendPrintJobsTests()
		{
			EmptyQueue();
			// The security test turns this on for itself; every other test needs it off.
			DesktopSettings.Default.WirelessSecurityEnabled = false;
		}

		/// <summary>
		/// Runs the desktop's wireless listener on the port while the action runs; returns the queue
		/// it received, or null.
		/// </summary>
		static DesktopQueue Desktop(int port, Action action)
		{
			DesktopQueue received = null;
			// The port must be set before Initialize opens the listener.
			DesktopSettings.Default.WirelessListenerPort = port;
			using (NetworkTransport transport = new NetworkTransport())
			{
				transport.OnPrintJobReady += (o, e) => received = e.PrintQueueClass;
				transport.Initialize();
				// Gives the listener half a second to start before the client connects.
				Thread.Sleep(500);
				action();
				// Polls every 100 ms, up to 50 times or five seconds, and then gives up with null.
				for (int i = 0; i < 50 && received == null; i++)
					Thread.Sleep(100);
				transport.Suspend();
			}
			return received;
		}

		static DesktopQueue.PrintJobClass First(DesktopQueue queue)
		{
			// Returns the first job, or null when the queue has none.
			foreach (DesktopQueue.PrintJobClass job in queue.PrintJobs)
				return job;
			return null;
		}

		static bool Send(int port, List<string> messages)
		{
			// Every status message the client reports is appended, so the last one holds its final
			// outcome.
			return NetworkCommunication.SendPrintJob((o, e) => messages.Add(e.Message), ClientSettings.Default.PrintQueueClass, "127.0.0.1", port);
		}

		[Fact]
		public void WirelessSendPrintsTheQueueOnTheDesktopAndEmptiesItOnYes()
		{
			ClassicTransport.Default.SendOneFile("minutes.txt", Encoding.UTF8.GetBytes("agenda"));
			// Registers the server the wireless dialog offers, on the desktop's port.
			ClientSettings.Default.AddServer("127.0.0.1", 18421);
			string status = null;

			DesktopQueue received = Desktop(18421, () =>
			{
				using (SendPrintJobsForm form = new SendPrintJobsForm())
				{
					Answering(() => Invoke(form, "wireless_Click"), dialog =>
					{
						if (dialog is WirelessSendForm)
						{
							// Deferred with BeginInvoke so the send runs after the timer tick
							// returns, and the timer can still answer the send's own messages.
							dialog.BeginInvoke(new MethodInvoker(delegate
							{
								Invoke(dialog, "sendprintjobs_btn_Click");
								// The status is read before the dialog closes.
								status = ((Label)Member(dialog, "status_txt")).Text;
								dialog.Close();
							}));
						}
						else
						{
							// Any other dialog, such as the question about emptying the queue, is
							// answered Yes, which empties the client queue.
							ClickButton(dialog, "Yes");
						}
					});
				}
			});

			Assert.Equal("Print jobs sent", status);
			Assert.Equal("minutes.txt", First(received).FileName);
			Assert.Equal("agenda", Encoding.UTF8.GetString(First(received).Buffer));
			Assert.Empty(Queue);
		}

		[Fact]
		public void DesktopWithSecurityTakesJobsOnlyFromAnAuthorisedDevice()
		{
			ClassicTransport.Default.SendOneFile("secret.txt", new byte[] { 7 });
			DesktopSettings.Default.WirelessSecurityEnabled = true;
			List<string> messages = new List<string>();

			// An unauthorised device delivers no queue, and the client reports the refusal as its
			// last message.
			Assert.Null(Desktop(18422, () => Assert.False(Send(18422, messages))));
			Assert.Equal("Authentication failed. Device not authorized to print on specified server.", messages[messages.Count - 1]);

			// Authorising the client's own signature lets the same queue through.
			AuthorizedDevices.AddDevice(ClientSettings.Default.Signature);
			DesktopQueue received = Desktop(18423, () => Assert.True(Send(18423, messages)));
			Assert.Equal("secret.txt", First(received).FileName);
		}

		[Fact]
		public void ServerThatDoesNotAnswerCannotBeReached()
		{
			List<string> messages = new List<string>();

			// Nothing listens on this port, so the connection fails.
			Assert.False(Send(18424, messages));

			Assert.StartsWith("Could not connect to the ActivePrint System Server.", messages[messages.Count - 1]);
		}

		[Fact]
		public void ServerListAddChangePortAndDeleteAreKept()
		{
			using (WirelessSendForm form = new WirelessSendForm(new ActivePrint.ActivePrintCore.PrintQueueClass()))
			{
				Answering(() => Invoke(form, "newserver_btn_Click"), dialog =>
				{
					((TextBox)Member(dialog, "address_txt")).Text = "desktop.local";
					Invoke(dialog, "Mnu_OK_Click");
				});
				// A new server gets port 8000 when none is typed.
				Assert.Equal("8000", ClientSettings.Default.WirelessServers["desktop.local"]);

				((NumericUpDown)Member(form, "portnumber_updn")).Value = 9100;
				// Changing the up-down writes the new port to the settings at once, with no OK.
				Assert.Equal("9100", ClientSettings.Default.WirelessServers["desktop.local"]);

				// Deleting asks for confirmation; after Yes the indexer returns null for the
				// address.
				Answering(() => Invoke(form, "deleteserver_btn_Click"), dialog => ClickButton(dialog, "Yes"));
			}

			Assert.Null(ClientSettings.Default.WirelessServers["desktop.local"]);
		}

		[Fact]
		public void WirelessSendVerbOpensTheSendDialogForTheFile()
		{
			string file = TempFile("wireless.txt", "one file");

			List<string> captions = Answering(() => Program.Main(new string[] { "WirelessSend", file }), null);

			// Only the wireless dialog opens, and the file is not added to the client queue.
			Assert.Equal(new string[] { "ActivePrint - Wireless" }, captions);
			Assert.Empty(Queue);
		}

		[Fact]
		public void ExportWritesTheQueueAndTheHelperToTheChosenCard()
		{
			// A fresh folder for each run serves as the storage card.
			string card = Path.Combine(Path.GetTempPath(), "activeprint_card_" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(card);
			using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"Software\ActivePrintToGo"))
			{
				// The export copies the file named by this Source value as APToGo.exe.
				key.SetValue("Source", TempFile("APToGo.exe", "helper"));
			}
			ClassicTransport.Default.SendOneFile("export.txt", new byte[] { 5 });

			List<string> captions;
			using (SendPrintJobsForm form = new SendPrintJobsForm())
			{
				captions = Answering(() => Invoke(form, "tgmethod_Click"), dialog =>
				{
					if (dialog.Text == "ActivePrint - ToGo")
					{
						// This machine has no storage card, so the test lists one as the device would.
						dialog.BeginInvoke(new MethodInvoker(delegate
						{
							ListView cards = (ListView)Member(dialog, "drivelist_list");
							cards.Items.Add(card).Selected = true;
							Invoke(dialog, "Mnu_Next_Click");
						}));
					}
					else
					{
						// The export-done and empty-queue questions are answered No, so the job
						// stays queued.
						ClickButton(dialog, "No");
						dialog.Close();
					}
				});
			}

			Assert.Equal(new string[] { "ActivePrint - ToGo", "Print Queue Exported", "Empty Print Queue?" }, captions);
			Assert.Equal("helper", File.ReadAllText(Path.Combine(card, "APToGo", "APToGo.exe")));
			// The exported queue file loads back with its job.
			Assert.Equal("export.txt", ActivePrint.ActivePrintCore.PrintQueueClass.LoadQueue(File.ReadAllBytes(Path.Combine(card, "APToGo", "printqueueclass.xml"))).PrintJobs[0].FileName);
			Assert.Single(Queue);
			Directory.Delete(card, true);
		}

		[Fact]
		public void DesktopTakesTheQueueOfTheClientOnTheDeviceAndGivesItsPrinters()
		{
			string device = Path.Combine(Path.GetTempPath(), "activeprint_device_" + Guid.NewGuid().ToString("N"));
			// Copies of the client and its two libraries form a device file tree under the temp
			// folder.
			string client = Path.Combine(device, "Program Files", "ActivePrint");
			Directory.CreateDirectory(client);
			string bin = Path.GetDirectoryName(ClientSettings.Default.ActivePrintExecutable);
			foreach (string name in new string[] { "ActivePrint.exe", "OpenNETCF.dll", "InTheHand.dll" })
				File.Copy(Path.Combine(bin, name), Path.Combine(client, name));
			string file = TempFile("on the device.txt", "queued on the device");
			// Runs that copy under Mono with SilentQueue and waits for it to exit, so the file is
			// queued on the device before the desktop looks.
			Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(client, "ActivePrint.exe") + "\" SilentQueue \"" + file + "\"") { UseShellExecute = false }).WaitForExit();
			// The ActiveSync transport looks for the device in this folder.
			Environment.SetEnvironmentVariable("ACTIVEPRINT_DEVICE", device);
			DesktopSettings.Default.ActiveSyncPrintingEnabled = true;
			DesktopQueue received = null;

			using (ActiveSyncTransport transport = new ActiveSyncTransport())
			{
				transport.OnPrintJobReady += (o, e) => received = e.PrintQueueClass;
				Assert.Equal(ManualPrintResult.PrintJobEventFired, transport.ManualPrint());
			}
			Directory.Delete(device, true);

			Assert.Equal("on the device.txt", First(received).FileName);
			Assert.Equal("queued on the device", Encoding.UTF8.GetString(First(received).Buffer));
			// The desktop's printers are written back to the client, and a new client job starts
			// on the desktop's default printer.
			Assert.Contains("PDF", ClientSettings.Default.Printers);
			Assert.Equal(DesktopSettings.Default.DefaultActivePrintPrinter, new ActivePrint.ActivePrintCore.PrintQueueClass.PrintJobClass().PrinterName);
		}
	}
}
