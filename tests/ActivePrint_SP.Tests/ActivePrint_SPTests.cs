/*
 * Runs the Smartphone client end to end: command-line verbs through Program.Main, its forms driven
 * by reflection on their private fields and handlers, and sending through the classic and network
 * transports. The constructor resets Settings and saves an empty queue, so each test starts clean.
 * Jobs are added with ClassicTransport.Default.SendOneFile and read back through Queue. Answering
 * lets blocking dialog calls return: its timer answers or closes each new form and records its
 * caption. Desktop listens on a loopback port and plays the desktop's side of one wireless send on
 * its own thread.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using ActivePrint_SP.ActivePrintCore;
using ActivePrint_SP.Forms;
using ActivePrint_SP.Helpers;
using ActivePrint_SP.Internals;
using ActivePrint_SP.Properties;
using ActivePrint_SP.Transports.Classic;
using ActivePrint_SP.Transports.Network.Forms;
using ActivePrint_SP.Transports.Network.Internals;
using Microsoft.Win32;
using Xunit;
using PrintJobClass = ActivePrint_SP.ActivePrintCore.PrintQueueClass.PrintJobClass;

namespace ActivePrint_SP.Tests
{
	/// <summary>
	/// The Smartphone client's own jobs, run through its forms, transports and command line, each
	/// starting from empty settings and an empty queue.
	/// </summary>
	public class ActivePrint_SPTests
	{
		public ActivePrint_SPTests()
		{
			Settings.ResetSettings();
			// An empty saved queue means Queue[0] is always the job the current test added.
			Settings.Default.SaveQueueClass(new PrintQueueClass());
		}

		/// <summary>
		/// Runs the action while a timer hands each dialog it opens to answer (or closes it);
		/// returns the dialogs' captions in order.
		/// </summary>
		static List<string> Answering(Action action, Action<Form> answer)
		{
			List<string> captions = new List<string>();
			// A snapshot of the forms already open, such as the form under test, so the timer
			// never answers them.
			ArrayList seen = new ArrayList(Application.OpenForms);
			// A Forms timer ticks on the UI thread, including inside a modal dialog's loop, which
			// is how it reaches a dialog the action is blocked on.
			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
			timer.Interval = 100;
			timer.Tick += delegate
			{
				// Copied because closing or answering a form changes Application.OpenForms during
				// the loop.
				foreach (Form dialog in new ArrayList(Application.OpenForms))
				{
					// Forms not yet shown are skipped until a later tick. Adding each form to seen
					// means it is handled only once.
					if (!seen.Contains(dialog) && dialog.Visible)
					{
						seen.Add(dialog);
						captions.Add(dialog.Text);
						if (answer != null)
							answer(dialog);
						else
							dialog.Close();
					}
				}
			};
			timer.Start();
			try
			{
				action();
			}
			finally
			{
				// Disposed in finally so that a failing action does not leave the timer answering
				// dialogs in later tests.
				timer.Dispose();
			}
			return captions;
		}

		static void ClickButton(Control parent, string text)
		{
			// Searches the control tree recursively. The '&' mnemonic marker is removed, so "&Yes"
			// matches "Yes", and every matching button is clicked.
			foreach (Control c in parent.Controls)
			{
				if (c is Button && c.Text.Replace("&", "") == text)
					((Button)c).PerformClick();
				else
					ClickButton(c, text);
			}
		}

		static object Member(object target, string name)
		{
			// Reads a private instance field by name. A wrong name gives null from GetField, and
			// the call then throws.
			return target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
		}

		static void Invoke(object target, string handler)
		{
			// Calls a private event handler with the target as sender and EventArgs.Empty,
			// matching the (object, EventArgs) signature.
			target.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, new object[] { target, EventArgs.Empty });
		}

		static void KeyDown(Form form, Keys key)
		{
			// Assumes each form's key handler is named after its type, for example
			// MainForm_KeyDown.
			form.GetType().GetMethod(form.GetType().Name + "_KeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { form, new KeyEventArgs(key) });
		}

		static PrintQueueClass.PrintJobCollection Queue
		{
			// Read through Settings on every access, so it shows saves made by the code under
			// test.
			get { return Settings.Default.PrintQueueClass.PrintJobs; }
		}

		/// <summary>
		/// Waits for the browser stand-in to record the address.
		/// </summary>
		static void AssertOpenedInBrowser(string address)
		{
			string log = Environment.GetEnvironmentVariable("BROWSER_LOG");
			// The log path comes from BROWSER_LOG. This polls up to 100 times at 100 ms, about 10
			// s, and the final Assert then reports a miss.
			for (int i = 0; i < 100 && !(File.Exists(log) && File.ReadAllText(log).Contains(address)); i++)
				Thread.Sleep(100);
			Assert.Contains(address, File.ReadAllText(log));
		}

		/// <summary>
		/// The desktop's side of one wireless send, as 004's NetworkSystem speaks it: it answers the
		/// signature with the given reply and keeps what it was sent.
		/// </summary>
		class Desktop
		{
			/// <summary>
			/// Port 0 lets the system pick a free port, which Port reads back after Start.
			/// </summary>
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			Thread thread;
			public string Signature;
			public byte[] Queue;

			public Desktop(string reply)
			{
				listener.Start();
				thread = new Thread(delegate ()
				{
					// Accepts exactly one client, then stops listening.
					using (TcpClient client = listener.AcceptTcpClient())
					{
						BinaryReader reader = new BinaryReader(client.GetStream());
						Assert.Equal("print", Read(reader));
						Signature = Read(reader);
						// The reply is UTF-16 text ended by char 3, that is the bytes 03 00, the
						// same framing Read expects.
						byte[] answer = Encoding.Unicode.GetBytes(reply + (char)3);
						client.GetStream().Write(answer, 0, answer.Length);
						// Only on success does the client go on to send the queue's length as
						// text, then that many bytes.
						if (reply == "authentication succeeded")
							Queue = reader.ReadBytes(int.Parse(Read(reader)));
					}
					listener.Stop();
				});
				thread.Start();
			}

			public int Port
			{
				get { return ((IPEndPoint)listener.LocalEndpoint).Port; }
			}

			public void Wait()
			{
				// Joining also makes Signature and Queue, which are written on the listener
				// thread, safe to read afterwards.
				Assert.True(thread.Join(10000));
			}

			static string Read(BinaryReader reader)
			{
				List<byte> text = new List<byte>();
				// Reads two-byte UTF-16 units until the 03 00 terminator, which is dropped from
				// the result.
				for (byte[] unit = reader.ReadBytes(2); !(unit[0] == 3 && unit[1] == 0); unit = reader.ReadBytes(2))
					text.AddRange(unit);
				return Encoding.Unicode.GetString(text.ToArray());
			}
		}

		[Theory]
		[InlineData("Queue", "SUCCESS")]
		[InlineData("SilentQueue", null)]
		public void CommandLineQueuesTheFile(string verb, string message)
		{
			string file = Path.Combine(Path.GetTempPath(), "smartphone command line.txt");
			File.WriteAllText(file, "from the shell");

			List<string> captions = Answering(() => Program.Main(new string[] { verb, file }), null);

			// Queue shows exactly one SUCCESS message, while SilentQueue shows none; both still
			// add the file.
			Assert.Equal(message == null ? new string[0] : new string[] { message }, captions);
			Assert.Equal("smartphone command line.txt", Queue[0].FileName);
			Assert.Equal("from the shell", Encoding.UTF8.GetString(Queue[0].Buffer));
			Assert.Equal(2, Queue[0].ListViewItem.ImageIndex);
		}

		[Fact]
		public void VerbWithoutFileShowsTheErrorAndWritesItToTheErrorFile()
		{
			// Deleted first so that its contents come from this run only.
			string errorfile = Path.Combine(OpenNETCF.Windows.Forms.ApplicationEx.StartupPath, "errorfile.html");
			File.Delete(errorfile);

			// WirelessSend with no file argument fails inside Main. The error is shown in one
			// dialog and also written to errorfile.html.
			List<string> captions = Answering(() => Program.Main(new string[] { "WirelessSend" }), null);

			Assert.Single(captions);
			Assert.Contains("IndexOutOfRangeException", File.ReadAllText(errorfile));
		}

		[Fact]
		public void SignatureIsKeptUntilUninstallClearsTheSettings()
		{
			string signature = Settings.Default.Signature;
			Settings.Default.AddServer("desktop.local", 8000);

			// Install keeps the existing signature; Uninstall below clears the servers and gives a
			// new signature.
			Program.Main(new string[] { "Install" });
			Assert.Equal(signature, Settings.Default.Signature);

			Program.Main(new string[] { "Uninstall" });
			Assert.Empty(Settings.Default.WirelessServers);
			Assert.NotEqual(signature, Settings.Default.Signature);
		}

		[Fact]
		public void MainWindowReachesEachScreenByKeyAndMenu()
		{
			// Cleared so the captions do not depend on what the clipboard held before.
			Clipboard.Clear();
			using (MainForm form = new MainForm())
			{
				List<string> captions = Answering(() =>
				{
					KeyDown(form, Keys.D3);
					KeyDown(form, Keys.D4);
					foreach (string item in new string[] { "Mnu_PrintOutlook", "Mnu_SendPrintJobs", "Mnu_ViewPrintJobs", "Mnu_AboutActivePrint", "Mnu_PurchaseActivePrint", "Mnu_SecurityKey" })
						((MenuItem)Member(form, item)).PerformClick();
				}, null);

				// One caption for each dialog, in order: two from keys 3 and 4, then one from each
				// of the six menu items.
				Assert.Equal(new string[] { "ActivePrint - Outlook Items", "ActivePrint", "ActivePrint - Outlook Items", "ActivePrint - Send Print Jobs",
					"ActivePrint - Print Jobs", "About ActivePrint Mobile Client", "Purchase ActivePrint", "Security Key" }, captions);
			}
		}

		[Fact]
		public void TutorialIsOfferedOnceAndOpensInTheBrowser()
		{
			using (MainForm form = new MainForm())
			{
				// The first load offers the tutorial and "Yes" opens it; the second load offers
				// nothing, so the offer is made only once.
				Assert.Equal(new string[] { "ActivePrint Tutorial" }, Answering(() => Invoke(form, "MainForm_Load"), dialog => ClickButton(dialog, "Yes")));
				Assert.Empty(Answering(() => Invoke(form, "MainForm_Load"), null));
			}
			AssertOpenedInBrowser(Resources.ActivePrintTutorialURL);
		}

		[Fact]
		public void PurchaseKeysOpenTheirPagesInTheBrowser()
		{
			using (PurchasePage form = new PurchasePage())
			{
				KeyDown(form, Keys.D1);
				KeyDown(form, Keys.D2);
			}
			AssertOpenedInBrowser(Resources.PurchaseActivePrintPayPal);
			AssertOpenedInBrowser(Resources.PurchaseActivePrintHandango);
		}

		[Fact]
		public void CancelRemovesTheSelectedJob()
		{
			ClassicTransport.Default.SendOneFile("one.txt", new byte[] { 1 });
			ClassicTransport.Default.SendOneFile("two.txt", new byte[] { 2 });

			using (PrintJobsForm form = new PrintJobsForm())
			{
				ListView list = (ListView)Member(form, "queue_lst");
				// Reading Handle creates the list's window, which the item selection below needs
				// in order to take effect.
				Assert.NotEqual(IntPtr.Zero, list.Handle);
				list.Items[0].Selected = true;
				Answering(() => Invoke(form, "Mnu_Cancel_Click"), dialog => ClickButton(dialog, "Yes"));
				Assert.Single(list.Items);
			}

			// The job is also removed from the saved queue, not only from the list.
			Assert.Single(Queue);
			Assert.Equal("two.txt", Queue[0].FileName);
		}

		[Fact]
		public void PropertiesChangesAreSaved()
		{
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\ActivePrint"))
			{
				// The registry's default printer, PDF, is the printer given to new jobs, as the
				// next assert checks.
				key.SetValue("Printers", new string[] { "PDF", "Office Laser" }, RegistryValueKind.MultiString);
				key.SetValue("DefaultPrinter", "PDF");
			}
			ClassicTransport.Default.SendOneFile("letter.txt", new byte[] { 1 });
			Assert.Equal("PDF", Queue[0].PrinterName);

			using (PrintJobsForm form = new PrintJobsForm())
			{
				ListView list = (ListView)Member(form, "queue_lst");
				Assert.NotEqual(IntPtr.Zero, list.Handle);
				list.Items[0].Selected = true;
				// The expected results show the mapping: orientation index 1 is Landscape, quality
				// index 2 is High and color index 1 is BlackAndWhite.
				Answering(() => Invoke(form, "Mnu_Properties_Click"), dialog =>
				{
					((ComboBox)Member(dialog, "printer_combo")).SelectedItem = "Office Laser";
					((ComboBox)Member(dialog, "paperorientation_combo")).SelectedIndex = 1;
					((ComboBox)Member(dialog, "printqual_combo")).SelectedIndex = 2;
					((ComboBox)Member(dialog, "color_combo")).SelectedIndex = 1;
					Invoke(dialog, "Mnu_Ok_Click");
				});
			}

			PrintJobClass job = Queue[0];
			Assert.Equal("Office Laser", job.PrinterName);
			Assert.Equal(PrintQueueClass.Enums.PaperOrientation.Landscape, job.PaperOrientation);
			Assert.Equal(PrintQueueClass.Enums.PrintQuality.High, job.PrintQuality);
			Assert.Equal(PrintQueueClass.Enums.ColorType.BlackAndWhite, job.ColorType);
		}

		[Fact]
		public void PropertiesCancelKeepsTheJob()
		{
			ClassicTransport.Default.SendOneFile("letter.txt", new byte[] { 1 });
			Assert.Equal(PrintQueueClass.Enums.PaperOrientation.Portrait, Queue[0].PaperOrientation);

			using (PrintJobsForm form = new PrintJobsForm())
			{
				ListView list = (ListView)Member(form, "queue_lst");
				Assert.NotEqual(IntPtr.Zero, list.Handle);
				list.Items[0].Selected = true;
				Answering(() => Invoke(form, "Mnu_Properties_Click"), dialog =>
				{
					((ComboBox)Member(dialog, "paperorientation_combo")).SelectedIndex = 1;
					Invoke(dialog, "Mnu_Cancel_Click");
				});
			}

			// Cancel throws away the combo change, so the job keeps Portrait.
			Assert.Equal(PrintQueueClass.Enums.PaperOrientation.Portrait, Queue[0].PaperOrientation);
		}

		[Fact]
		public void ClipboardTextIsShownAndQueued()
		{
			Clipboard.SetText("copied\r\ntext");

			// The viewer's caption comes first, then the "Success" message shown once the text is
			// queued.
			List<string> captions = Answering(() => Assert.True(ClipboardViewer.LaunchClipboardView()), dialog =>
			{
				// Mono's timer does not tick again inside its own tick: print from the message loop.
				if (dialog is ClipboardViewText)
					dialog.BeginInvoke(new Action(() => { Invoke(dialog, "Mnu_Print_Click"); dialog.Close(); }));
				else
					dialog.Close();
			});

			Assert.Equal(new string[] { "ClipboardViewText", "Success" }, captions);
			Assert.Equal("clipboardcontent_text.txt", Queue[0].FileName);
			Assert.Equal("copied\r\ntext", Encoding.UTF8.GetString(Queue[0].Buffer));
		}

		[Fact]
		public void ClipboardImageIsQueuedAsABitmapThatOpens()
		{
			// Channel values stay within 0–255 (x*25 up to 225, y*100 up to 200), so each pixel
			// differs and a wrong layout would show.
			Bitmap image = new Bitmap(10, 3);
			for (int y = 0; y < image.Height; y++)
				for (int x = 0; x < image.Width; x++)
					image.SetPixel(x, y, Color.FromArgb(x * 25, y * 100, 50));

			using (ClipboardViewImage form = new ClipboardViewImage(image))
			{
				Answering(() => Invoke(form, "Mnu_Print_Click"), null);
			}

			Assert.Equal("clipboardcontent_image.bmp", Queue[0].FileName);
			// The buffer is decoded back into a bitmap. Equal ARGB values for every pixel show
			// that the image was queued without loss.
			Bitmap queued = new Bitmap(new MemoryStream(Queue[0].Buffer));
			Assert.Equal(image.Size, queued.Size);
			for (int y = 0; y < image.Height; y++)
				for (int x = 0; x < image.Width; x++)
					Assert.Equal(image.GetPixel(x, y).ToArgb(), queued.GetPixel(x, y).ToArgb());
		}

		[Fact]
		public void SendPrintJobsShowsTheActiveSyncMessageAndNeedsToGoForTheCard()
		{
			using (SendPrintJobsForm form = new SendPrintJobsForm())
			{
				Assert.Equal(new string[] { "ActivePrint - Print Through ActiveSync" }, Answering(() => KeyDown(form, Keys.D1), null));
				// With no ActivePrintToGo Source in the registry, key 4 only reports that ToGo is
				// not installed.
				Assert.Equal(new string[] { "ActivePrint ToGo Not Installed" }, Answering(() => KeyDown(form, Keys.D4), null));
			}
		}

		[Fact]
		public void ExportWritesTheQueueAndTheToGoHelperToTheChosenCard()
		{
			string card = Path.Combine(Path.GetTempPath(), "activeprint_sp_card_" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(card);
			string helper = Path.Combine(card, "helper.exe");
			File.WriteAllText(helper, "helper");
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\ActivePrintToGo"))
			{
				// Source names the helper, which the export copies to the card as
				// APToGo\APToGo.exe.
				key.SetValue("Source", helper);
			}
			ClassicTransport.Default.SendOneFile("export.txt", new byte[] { 5 });

			List<string> captions;
			using (SendPrintJobsForm form = new SendPrintJobsForm())
			{
				captions = Answering(() => KeyDown(form, Keys.D4), dialog =>
				{
					if (dialog.Text == "ActivePrint - ToGo")
					{
						// This machine has no storage card, so the test lists one as the device would.
						dialog.BeginInvoke(new Action(() =>
						{
							((ListView)Member(dialog, "drivelist_list")).Items.Add(card).Selected = true;
							Invoke(dialog, "Mnu_Next_Click");
						}));
					}
					else
					{
						// Answering "No" to "Empty Print Queue?" keeps the job, as Assert.Single
						// below checks.
						ClickButton(dialog, "No");
						dialog.Close();
					}
				});
			}

			Assert.Equal(new string[] { "ActivePrint - ToGo", "Print Queue Exported", "Empty Print Queue?" }, captions);
			Assert.Equal("helper", File.ReadAllText(Path.Combine(card, "APToGo", "APToGo.exe")));
			Assert.Equal("export.txt", PrintQueueClass.LoadQueue(File.ReadAllBytes(Path.Combine(card, "APToGo", "printqueueclass.xml"))).PrintJobs[0].FileName);
			Assert.Single(Queue);
			Directory.Delete(card, true);
		}

		[Fact]
		public void ExportToACardThatCannotBeWrittenShowsTheErrorAndKeepsTheDialogOpen()
		{
			// A file where the card's folder should be, so the export folder cannot be made on it.
			string card = Path.Combine(Path.GetTempPath(), "activeprint_sp_card_" + Guid.NewGuid().ToString("N"));
			// A file at the card's path makes creating the APToGo folder fail.
			File.WriteAllText(card, "not a folder");
			string helper = Path.Combine(Path.GetTempPath(), "activeprint_sp_helper.exe");
			File.WriteAllText(helper, "helper");
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\ActivePrintToGo"))
			{
				key.SetValue("Source", helper);
			}
			ClassicTransport.Default.SendOneFile("export.txt", new byte[] { 5 });
			bool open = false;

			List<string> captions;
			using (SendPrintJobsForm form = new SendPrintJobsForm())
			{
				captions = Answering(() => KeyDown(form, Keys.D4), dialog =>
				{
					if (dialog.Text == "ActivePrint - ToGo")
					{
						dialog.BeginInvoke(new Action(() =>
						{
							try
							{
								((ListView)Member(dialog, "drivelist_list")).Items.Add(card).Selected = true;
								Invoke(dialog, "Mnu_Next_Click");
								// Read before the close below: after the error the dialog is still
								// shown.
								open = dialog.Visible;
							}
							finally
							{
								// Closed in finally so the blocking call returns even if the
								// export throws.
								dialog.Close();
							}
						}));
					}
					else
					{
						ClickButton(dialog, "No");
						dialog.Close();
					}
				});
			}

			Assert.True(open);
			// The empty caption is the error message dialog.
			Assert.Equal(new string[] { "ActivePrint - ToGo", "", "Empty Print Queue?" }, captions);
			Assert.Single(Queue);
			File.Delete(card);
		}

		[Fact]
		public void WirelessSendHandsTheQueueToTheDesktopAndEmptiesIt()
		{
			ClassicTransport.Default.SendOneFile("wireless.txt", Encoding.UTF8.GetBytes("over the air"));
			// The listener is started before its port is saved as a server, so the send finds it
			// waiting.
			Desktop desktop = new Desktop("authentication succeeded");
			Settings.Default.AddServer("127.0.0.1", desktop.Port);
			string status = null;

			using (SendPrintJobsForm form = new SendPrintJobsForm())
			{
				List<string> captions = Answering(() => KeyDown(form, Keys.D2), dialog =>
				{
					if (dialog is WirelessSendForm)
					{
						// The send runs inside the dialog's handler. The status text is read
						// before the dialog closes.
						Invoke(dialog, "Mnu_Send_Click");
						status = ((Label)Member(dialog, "status_txt")).Text;
						dialog.Close();
					}
					else
						ClickButton(dialog, "Yes");
				});
				Assert.Equal(new string[] { "ActivePrint - Wireless", "Empty Print Queue?" }, captions);
			}

			desktop.Wait();
			Assert.Equal("Print jobs sent", status);
			Assert.Equal(Settings.Default.Signature, desktop.Signature);
			PrintJobClass sent = PrintQueueClass.LoadQueue(desktop.Queue).PrintJobs[0];
			Assert.Equal("wireless.txt", sent.FileName);
			Assert.Equal("over the air", Encoding.UTF8.GetString(sent.Buffer));
			Assert.Empty(Queue);
		}

		[Fact]
		public void WirelessSendReportsARefusedDevice()
		{
			Desktop desktop = new Desktop("authentication failed");
			List<string> messages = new List<string>();

			// A refused signature makes SendPrintJob return false. The last progress message
			// explains why.
			Assert.False(NetworkCommunication.SendPrintJob((o, e) => messages.Add(e.Message), new PrintQueueClass(), "127.0.0.1", desktop.Port));

			desktop.Wait();
			Assert.StartsWith("Authentication failed.", messages[messages.Count - 1]);
		}

		[Fact]
		public void ServersAreAddedOnTheDefaultPortChangedAndDeleted()
		{
			using (WirelessSendForm form = new WirelessSendForm(new PrintQueueClass()))
			{
				TextBox port = (TextBox)Member(form, "portnumber_txt");
				Answering(() => Invoke(form, "Mnu_NewServer_Click"), dialog =>
				{
					((TextBox)Member(dialog, "address_txt")).Text = "desktop.local";
					Invoke(dialog, "Mnu_Ok_Click");
				});
				// A server added with no port gets 8000.
				Assert.Equal("8000", Settings.Default.WirelessServers["desktop.local"]);

				// Each valid port edit is saved at once. Text that is not a number is put back to
				// the last saved port.
				port.Text = "9100";
				Assert.Equal("9100", Settings.Default.WirelessServers["desktop.local"]);
				port.Text = "not a port";
				Assert.Equal("9100", port.Text);

				// "Yes" confirms the delete, which removes the only server.
				Answering(() => Invoke(form, "Mnu_DeleteServer_Click"), dialog => ClickButton(dialog, "Yes"));
				Assert.Empty(Settings.Default.WirelessServers);
			}
		}

		[Fact]
		public void PortEditedWithNoServerIsLeftAsTypedAndNeitherSavedNorSent()
		{
			using (WirelessSendForm form = new WirelessSendForm(new PrintQueueClass()))
			{
				TextBox port = (TextBox)Member(form, "portnumber_txt");
				// With no server selected the text is left as typed, even when empty, and nothing
				// is saved.
				port.Text = "800";
				port.Text = "";
				Assert.Equal("", port.Text);
				// Sending with no server selected adds no server.
				Invoke(form, "Mnu_Send_Click");
			}
			Assert.Empty(Settings.Default.WirelessServers);
		}
	}
}
