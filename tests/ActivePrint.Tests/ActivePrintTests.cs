/*
 * Drives the Pocket PC client in this process through its transport, command line, registry verbs,
 * job forms and clipboard viewers, and checks the queue it leaves in Settings. The constructor
 * deletes the saved queue file, so each test starts with nothing queued, and Queue reads the live
 * job list afterwards. Forms are worked by reflection: Member reads a private field and Invoke
 * calls a private handler. Answering runs an action under a 100 ms timer that hands each newly
 * shown form to a callback, or closes it, and records its caption. The other client test classes
 * call these static helpers too.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using ActivePrint.ActivePrintCore;
using ActivePrint.Forms;
using ActivePrint.Helpers;
using ActivePrint.Internals;
using ActivePrint.Transports.Classic;
using Microsoft.Win32;
using Xunit;
using PrintJobClass = ActivePrint.ActivePrintCore.PrintQueueClass.PrintJobClass;

namespace ActivePrint.Tests
{
	/// <summary>
	/// The Pocket PC client's own jobs, run through its forms, transports and command line, each
	/// starting from an empty queue.
	/// </summary>
	public class ActivePrintTests
	{
		/// <summary>
		/// xUnit builds a new instance for each test, so this runs before every test.
		/// </summary>
		public ActivePrintTests()
		{
			EmptyQueue();
		}

		/// <summary>
		/// File.Delete raises nothing when the file is already absent, so a run with no saved queue
		/// passes through.
		/// </summary>
		internal static void EmptyQueue()
		{
			File.Delete(Path.Combine(Path.GetDirectoryName(Settings.Default.ActivePrintExecutable), "printqueueclass.xml"));
		}

		/// <summary>
		/// Runs the action while a timer hands each dialog it opens to answer (or closes it);
		/// returns the dialogs' captions in order.
		/// </summary>
		internal static List<string> Answering(Action action, Action<Form> answer)
		{
			List<string> captions = new List<string>();
			// Forms open before the action, such as the form under test, are marked seen so they
			// are never answered or closed.
			ArrayList seen = new ArrayList(Application.OpenForms);
			// A Windows Forms timer ticks on the UI thread whenever a message loop runs, and a
			// modal dialog's own loop counts, so it reaches dialogs that block the action.
			Timer timer = new Timer();
			timer.Interval = 100;
			timer.Tick += delegate
			{
				// Works on a copy because closing a form while enumerating would change
				// Application.OpenForms.
				foreach (Form dialog in new ArrayList(Application.OpenForms))
				{
					// A form not yet visible is left for a later tick; marking it seen before
					// answering keeps a dialog still open on the next tick from being handled
					// twice.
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
				// Disposing stops the timer even when the action throws, so no later test has its
				// forms closed by it; forms shown after the action returns are not recorded.
				timer.Dispose();
			}
			return captions;
		}

		/// <summary>
		/// Searches depth first and clicks every button whose caption equals text once '&amp;'
		/// marks are dropped, so "&amp;Yes" matches "Yes"; only non-button controls are searched
		/// further.
		/// </summary>
		internal static void ClickButton(Control parent, string text)
		{
			foreach (Control c in parent.Controls)
			{
				if (c is Button && c.Text.Replace("&", "") == text)
					((Button)c).PerformClick();
				else
					ClickButton(c, text);
			}
		}

		/// <summary>
		/// These flags find private fields declared on the runtime type itself; an unknown name
		/// yields null and the call then throws.
		/// </summary>
		internal static object Member(object target, string name)
		{
			return target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
		}

		/// <summary>
		/// Passes the target as sender and EventArgs.Empty, matching the (object, EventArgs)
		/// handler shape; an exception inside the handler arrives wrapped in
		/// TargetInvocationException.
		/// </summary>
		internal static void Invoke(object target, string handler)
		{
			target.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, new object[] { target, EventArgs.Empty });
		}

		internal static string TempFile(string name, string text)
		{
			string path = Path.Combine(Path.GetTempPath(), name);
			File.WriteAllText(path, text);
			return path;
		}

		internal static PrintQueueClass.PrintJobCollection Queue
		{
			get { return Settings.Default.PrintQueueClass.PrintJobs; }
		}

		[Fact]
		public void QueuedFilesAreKeptInOrderWithTheirIcons()
		{
			// Files keep the order they were sent in, and each buffer keeps its exact bytes.
			ClassicTransport.Default.SendOneFile("report.doc", Encoding.UTF8.GetBytes("first"));
			ClassicTransport.Default.SendOneFile("photo.JPG", new byte[] { 1, 2, 3 });

			Assert.Equal(2, Queue.Count);
			Assert.Equal("report.doc", Queue[0].FileName);
			Assert.Equal("first", Encoding.UTF8.GetString(Queue[0].Buffer));
			Assert.Equal(2, Queue[0].ListViewItem.ImageIndex);
			Assert.Equal("photo.JPG", Queue[1].FileName);
			Assert.Equal(new byte[] { 1, 2, 3 }, Queue[1].Buffer);
			Assert.Equal(5, Queue[1].ListViewItem.ImageIndex);
		}

		[Theory]
		[InlineData("Queue", "SUCCESS")]
		[InlineData("SilentQueue", null)]
		public void CommandLineQueuesTheFile(string verb, string message)
		{
			string file = TempFile("command line.txt", "from the shell");

			List<string> captions = Answering(() => Program.Main(new string[] { verb, file }), null);

			// Queue shows one message captioned SUCCESS and SilentQueue none; both queue the file
			// under its bare name.
			Assert.Equal(message == null ? new string[0] : new string[] { message }, captions);
			Assert.Equal("command line.txt", Queue[0].FileName);
			Assert.Equal("from the shell", Encoding.UTF8.GetString(Queue[0].Buffer));
		}

		[Fact]
		public void VerbWithoutFileShowsTheErrorAndWritesItToTheErrorFile()
		{
			string errorfile = Path.Combine(OpenNETCF.Windows.Forms.ApplicationEx.StartupPath, "errorfile.html");
			File.Delete(errorfile);

			// With the file argument missing, Main fails with IndexOutOfRangeException, shows one
			// message, writes the exception to the error file and queues nothing.
			List<string> captions = Answering(() => Program.Main(new string[] { "Queue" }), null);

			Assert.Single(captions);
			Assert.Contains("IndexOutOfRangeException", File.ReadAllText(errorfile));
			Assert.Empty(Queue);
		}

		[Fact]
		public void InstallRegistersTheCommandsAndUninstallRemovesThemAndClearsSettings()
		{
			string signature = Settings.Default.Signature;

			Program.Main(new string[] { "Install" });
			using (RegistryKey command = Registry.ClassesRoot.OpenSubKey(@"*\shell\ActivePrintWirelessSend\command"))
			{
				// The shell command quotes both the executable path and the %1 file argument.
				Assert.Equal("\"" + Settings.Default.ActivePrintExecutable + "\" WirelessSend \"%1\"", command.GetValue(string.Empty));
			}
			Assert.Equal(signature, Settings.Default.Signature);

			Program.Main(new string[] { "Uninstall" });
			foreach (string verb in new string[] { "Queue", "SilentQueue", "WirelessSend" })
			{
				Assert.Null(Registry.ClassesRoot.OpenSubKey(@"*\shell\ActivePrint" + verb));
			}
			Assert.NotEqual(signature, Settings.Default.Signature);
		}

		[Fact]
		public void CancelRemovesTheSelectedJob()
		{
			ClassicTransport.Default.SendOneFile("one.txt", new byte[] { 1 });
			ClassicTransport.Default.SendOneFile("two.txt", new byte[] { 2 });

			using (PrintJobsForm form = new PrintJobsForm())
			{
				ListView list = (ListView)Member(form, "queue_lst");
				// Reading Handle creates the list's window, which it needs before it takes a
				// selection.
				Assert.NotEqual(IntPtr.Zero, list.Handle);
				list.Items[0].Selected = true;
				// The confirmation is answered Yes; the first job then leaves both the list and
				// the queue.
				Answering(() => Invoke(form, "CtxMnu_CancelJob_Click"), dialog => ClickButton(dialog, "Yes"));
				Assert.Single(list.Items);
			}

			Assert.Single(Queue);
			Assert.Equal("two.txt", Queue[0].FileName);
		}

		[Fact]
		public void PropertiesChangesAreSaved()
		{
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\ActivePrint"))
			{
				// The printer list and default printer are read from this key, so a job sent
				// afterwards starts on PDF.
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
				// Each index chosen here is checked below against the enum value the dialog stores
				// for it.
				Answering(() => Invoke(form, "CtxMnu_PrintJobProperties_Click"), dialog =>
				{
					((ComboBox)Member(dialog, "printer_combo")).SelectedItem = "Office Laser";
					((NumericUpDown)Member(dialog, "copies_updn")).Value = 3;
					((DomainUpDown)Member(dialog, "paperorientation_updn")).SelectedIndex = 1;
					((DomainUpDown)Member(dialog, "printquality_updn")).SelectedIndex = 2;
					((DomainUpDown)Member(dialog, "color_updn")).SelectedIndex = 1;
					Invoke(dialog, "Mnu_OK_Click");
				});
			}

			PrintJobClass job = Queue[0];
			Assert.Equal("Office Laser", job.PrinterName);
			Assert.Equal(3, job.Copies);
			Assert.Equal(PrintQueueClass.Enums.PaperOrientation.Landscape, job.PaperOrientation);
			Assert.Equal(PrintQueueClass.Enums.PrintQuality.High, job.PrintQuality);
			Assert.Equal(PrintQueueClass.Enums.ColorType.BlackAndWhite, job.ColorType);
		}

		[Fact]
		public void PropertiesCancelKeepsTheJob()
		{
			ClassicTransport.Default.SendOneFile("letter.txt", new byte[] { 1 });

			using (PrintJobsForm form = new PrintJobsForm())
			{
				ListView list = (ListView)Member(form, "queue_lst");
				Assert.NotEqual(IntPtr.Zero, list.Handle);
				list.Items[0].Selected = true;
				Answering(() => Invoke(form, "CtxMnu_PrintJobProperties_Click"), dialog =>
				{
					((NumericUpDown)Member(dialog, "copies_updn")).Value = 3;
					// Cancel drops the copies change, so the job keeps its count of 1.
					Invoke(dialog, "Mnu_Cancel_Click");
				});
			}

			Assert.Equal(1, Queue[0].Copies);
		}

		[Fact]
		public void ClipboardTextIsShownAndQueued()
		{
			Clipboard.SetText("copied\r\ntext");

			// Print runs after the timer's tick has returned, so the timer can close its message.
			List<string> captions = Answering(() => Assert.True(ClipboardViewer.LaunchClipboardView()), dialog => dialog.BeginInvoke(new MethodInvoker(delegate
			{
				// Only the text viewer is printed from; it and the Success message are both
				// closed, giving the two captions checked below.
				if (dialog is ClipboardViewText)
					Invoke(dialog, "Mnu_Print_Click");
				dialog.Close();
			})));

			Assert.Equal(new string[] { "ActivePrint - Clipboard", "Success" }, captions);
			Assert.Equal("clipboardcontent_text.txt", Queue[0].FileName);
			Assert.Equal("copied\r\ntext", Encoding.UTF8.GetString(Queue[0].Buffer));
		}

		[Fact]
		public void EmptyClipboardShowsNothing()
		{
			Clipboard.Clear();

			Assert.False(ClipboardViewer.LaunchClipboardView());
		}

		[Fact]
		public void ClipboardImageIsQueuedAsABitmapThatOpens()
		{
			Bitmap image = new Bitmap(10, 3);
			// Channels stay within 0 to 255: red reaches 225 at x = 9 and green 200 at y = 2.
			for (int y = 0; y < image.Height; y++)
				for (int x = 0; x < image.Width; x++)
					image.SetPixel(x, y, Color.FromArgb(x * 25, y * 100, 50));

			using (ClipboardViewImage form = new ClipboardViewImage(image))
			{
				// The form is handed the bitmap directly, without the clipboard, and its message
				// is closed.
				Answering(() => Invoke(form, "Mnu_Print_Click"), null);
			}

			Assert.Equal("clipboardcontent_image.bmp", Queue[0].FileName);
			// 10 pixels of 3 bytes make 30 bytes a row, padded to 32; the header's file size agrees.
			Assert.Equal(54 + 3 * 32, Queue[0].Buffer.Length);
			// Bytes 2 to 5 of a BMP header hold the whole file size as a little-endian integer.
			Assert.Equal(Queue[0].Buffer.Length, BitConverter.ToInt32(Queue[0].Buffer, 2));
			// Reloading the queued bytes and comparing every pixel as ARGB shows the colours come
			// back unchanged.
			Bitmap queued = new Bitmap(new MemoryStream(Queue[0].Buffer));
			Assert.Equal(image.Size, queued.Size);
			for (int y = 0; y < image.Height; y++)
				for (int x = 0; x < image.Width; x++)
					Assert.Equal(image.GetPixel(x, y).ToArgb(), queued.GetPixel(x, y).ToArgb());
		}
	}
}
