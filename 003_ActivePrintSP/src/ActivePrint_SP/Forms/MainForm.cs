/*
 * Builds the start screen in code and keeps its text labels sized to the form. It routes keys 1 to
 * 4 and the menu items to handlers that open modal forms, queue a chosen file through
 * ClassicTransport, or read and write flags and keys in Settings. File and picture printing share
 * QueueChosenFile and differ only in the dialog filter and the confirmation text. Every handler
 * catches its own exceptions and passes them to ErrorHandler.ShowError.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using ActivePrint_SP.Helpers;
using ActivePrint_SP.Internals;
using ActivePrint_SP.Properties;
using ActivePrint_SP.Transports.Classic;

namespace ActivePrint_SP.Forms
{
	/// <summary>
	/// Start screen. Keys 1 to 4 pick the numbered print sources; the right softkey menu offers
	/// them too, with the print jobs and help items. Every handler shows its own errors, so one
	/// failed action leaves the form open.
	/// </summary>
	internal class MainForm : Form
	{
		#region screen designer controls
		private Label label1;
		private PictureBox filesystem_ico;
		private Label filesystem_txt;
		private PictureBox images_ico;
		private Label images_txt;
		private PictureBox pim_ico;
		private Label pim_txt;
		private PictureBox clipboard_ico;
		private Label clipboard_txt;
		private MainMenu mainMenu1;
		private MenuItem Mnu_Exit;
		private MenuItem Mnu_Menu;
		private MenuItem Mnu_Print;
		private MenuItem Mnu_PrintFile;
		private MenuItem Mnu_PrintPicture;
		private MenuItem Mnu_PrintOutlook;
		private MenuItem Mnu_PrintClipboard;
		private MenuItem Mnu_PrintJobs;
		private MenuItem Mnu_SendPrintJobs;
		private MenuItem Mnu_ViewPrintJobs;
		private MenuItem Mnu_Help;
		private MenuItem Mnu_AboutActivePrint;
		private MenuItem Mnu_PurchaseActivePrint;
		private MenuItem menuItem1;
		private MenuItem Mnu_ActivePrintTutorial;
		private MenuItem menuItem2;
		private MenuItem Mnu_SecurityKey;
		#endregion

		public MainForm()
		{
			InitializeComponent();

			// The handler is attached after InitializeComponent, so the designer sizes are in
			// place before any resize adjusts them.
			this.Resize += new EventHandler(MainForm_Resize);
		}

		/// <summary>
		/// The text labels fill from their left edge to 3 pixels from the right, e.g. 176 - 41 - 3
		/// gives the designer width of 132.
		/// </summary>
		private void MainForm_Resize(object sender, EventArgs e)
		{
			// label1 keeps a 3-pixel margin on each side: a form 176 wide gives 170, the designer
			// width.
			this.label1.Width = this.Width - 6;
			this.filesystem_txt.Width = this.Width - this.filesystem_txt.Left - 3;
			// All four text labels start at left 41, so they can share the width computed for
			// filesystem_txt.
			this.images_txt.Width = this.filesystem_txt.Width;
			this.pim_txt.Width = this.filesystem_txt.Width;
			this.clipboard_txt.Width = this.filesystem_txt.Width;
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// The first top-level item, Exit, closes the form. The second, Menu, holds the Print,
		/// Print Jobs and Help submenus. Items whose text is "-" act as separators between Help
		/// entries.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
			this.label1 = new Label();
			this.filesystem_ico = new PictureBox();
			this.filesystem_txt = new Label();
			this.images_ico = new PictureBox();
			this.images_txt = new Label();
			this.pim_ico = new PictureBox();
			this.pim_txt = new Label();
			this.clipboard_ico = new PictureBox();
			this.clipboard_txt = new Label();
			this.mainMenu1 = new MainMenu();
			this.Mnu_Exit = new MenuItem();
			this.Mnu_Menu = new MenuItem();
			this.Mnu_Print = new MenuItem();
			this.Mnu_PrintFile = new MenuItem();
			this.Mnu_PrintPicture = new MenuItem();
			this.Mnu_PrintOutlook = new MenuItem();
			this.Mnu_PrintClipboard = new MenuItem();
			this.Mnu_PrintJobs = new MenuItem();
			this.Mnu_SendPrintJobs = new MenuItem();
			this.Mnu_ViewPrintJobs = new MenuItem();
			this.Mnu_Help = new MenuItem();
			this.Mnu_AboutActivePrint = new MenuItem();
			this.Mnu_PurchaseActivePrint = new MenuItem();
			this.menuItem1 = new MenuItem();
			this.Mnu_ActivePrintTutorial = new MenuItem();
			this.menuItem2 = new MenuItem();
			this.Mnu_SecurityKey = new MenuItem();
			// 
			// label1
			// 
			this.label1.Font = new Font("Segoe Condensed", 9F, FontStyle.Regular);
			this.label1.Location = new Point(3, 0);
			this.label1.Size = new Size(170, 33);
			this.label1.Text = "What would you like to print?";
			// 
			// filesystem_ico
			// 
			this.filesystem_ico.Image = ((Image)(resources.GetObject("filesystem_ico.Image")));
			this.filesystem_ico.Location = new Point(3, 36);
			this.filesystem_ico.Size = new Size(32, 32);
			// 
			// filesystem_txt
			// 
			this.filesystem_txt.Font = new Font("Segoe Condensed", 8F, FontStyle.Regular);
			this.filesystem_txt.Location = new Point(41, 36);
			this.filesystem_txt.Size = new Size(132, 32);
			this.filesystem_txt.Text = "1. Print a File";
			// 
			// images_ico
			// 
			this.images_ico.Image = ((Image)(resources.GetObject("images_ico.Image")));
			this.images_ico.Location = new Point(3, 72);
			this.images_ico.Size = new Size(32, 32);
			// 
			// images_txt
			// 
			this.images_txt.Font = new Font("Segoe Condensed", 8F, FontStyle.Regular);
			this.images_txt.Location = new Point(41, 72);
			this.images_txt.Size = new Size(132, 32);
			this.images_txt.Text = "2. Print a Picture";
			// 
			// pim_ico
			// 
			this.pim_ico.Image = ((Image)(resources.GetObject("pim_ico.Image")));
			this.pim_ico.Location = new Point(3, 108);
			this.pim_ico.Size = new Size(32, 32);
			// 
			// pim_txt
			// 
			this.pim_txt.Font = new Font("Segoe Condensed", 8F, FontStyle.Regular);
			this.pim_txt.Location = new Point(41, 108);
			this.pim_txt.Size = new Size(132, 32);
			this.pim_txt.Text = "3. Print Outlook Items or Messages";
			// 
			// clipboard_ico
			// 
			this.clipboard_ico.Image = ((Image)(resources.GetObject("clipboard_ico.Image")));
			this.clipboard_ico.Location = new Point(3, 144);
			this.clipboard_ico.Size = new Size(32, 32);
			// 
			// clipboard_txt
			// 
			this.clipboard_txt.Font = new Font("Segoe Condensed", 8F, FontStyle.Regular);
			this.clipboard_txt.Location = new Point(41, 144);
			this.clipboard_txt.Size = new Size(132, 32);
			this.clipboard_txt.Text = "4. Print from the Clipboard";
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.Mnu_Exit);
			this.mainMenu1.MenuItems.Add(this.Mnu_Menu);
			// 
			// Mnu_Exit
			// 
			this.Mnu_Exit.Text = "Exit";
			this.Mnu_Exit.Click += new EventHandler(Mnu_Exit_Click);
			// 
			// Mnu_Menu
			// 
			this.Mnu_Menu.MenuItems.Add(this.Mnu_Print);
			this.Mnu_Menu.MenuItems.Add(this.Mnu_PrintJobs);
			this.Mnu_Menu.MenuItems.Add(this.Mnu_Help);
			this.Mnu_Menu.Text = "Menu";
			// 
			// Mnu_Print
			// 
			this.Mnu_Print.MenuItems.Add(this.Mnu_PrintFile);
			this.Mnu_Print.MenuItems.Add(this.Mnu_PrintPicture);
			this.Mnu_Print.MenuItems.Add(this.Mnu_PrintOutlook);
			this.Mnu_Print.MenuItems.Add(this.Mnu_PrintClipboard);
			this.Mnu_Print.Text = "Print";
			// 
			// Mnu_PrintFile
			// 
			this.Mnu_PrintFile.Text = "Print a File";
			this.Mnu_PrintFile.Click += new EventHandler(filesystem_Click);
			// 
			// Mnu_PrintPicture
			// 
			this.Mnu_PrintPicture.Text = "Print a Picture";
			this.Mnu_PrintPicture.Click += new EventHandler(images_Click);
			// 
			// Mnu_PrintOutlook
			// 
			this.Mnu_PrintOutlook.Text = "Print Outlook Items or Messages";
			this.Mnu_PrintOutlook.Click += new EventHandler(pim_Click);
			// 
			// Mnu_PrintClipboard
			// 
			this.Mnu_PrintClipboard.Text = "Print from the Clipboard";
			this.Mnu_PrintClipboard.Click += new EventHandler(clipboard_Click);
			// 
			// Mnu_PrintJobs
			// 
			this.Mnu_PrintJobs.MenuItems.Add(this.Mnu_SendPrintJobs);
			this.Mnu_PrintJobs.MenuItems.Add(this.Mnu_ViewPrintJobs);
			this.Mnu_PrintJobs.Text = "Print Jobs";
			// 
			// Mnu_SendPrintJobs
			// 
			this.Mnu_SendPrintJobs.Text = "Send Print Jobs";
			this.Mnu_SendPrintJobs.Click += new EventHandler(Mnu_SendPrintJobs_Click);
			// 
			// Mnu_ViewPrintJobs
			// 
			this.Mnu_ViewPrintJobs.Text = "View Current Print Jobs";
			this.Mnu_ViewPrintJobs.Click += new EventHandler(Mnu_ViewPrintJobs_Click);
			// 
			// Mnu_Help
			// 
			this.Mnu_Help.MenuItems.Add(this.Mnu_AboutActivePrint);
			this.Mnu_Help.MenuItems.Add(this.Mnu_PurchaseActivePrint);
			this.Mnu_Help.MenuItems.Add(this.menuItem1);
			this.Mnu_Help.MenuItems.Add(this.Mnu_ActivePrintTutorial);
			this.Mnu_Help.MenuItems.Add(this.menuItem2);
			this.Mnu_Help.MenuItems.Add(this.Mnu_SecurityKey);
			this.Mnu_Help.Text = "Help";
			// 
			// Mnu_AboutActivePrint
			// 
			this.Mnu_AboutActivePrint.Text = "About ActivePrint";
			this.Mnu_AboutActivePrint.Click += new EventHandler(Mnu_AboutActivePrint_Click);
			// 
			// Mnu_PurchaseActivePrint
			// 
			this.Mnu_PurchaseActivePrint.Text = "Purchase ActivePrint";
			this.Mnu_PurchaseActivePrint.Click += new EventHandler(Mnu_PurchaseActivePrint_Click);
			// 
			// menuItem1
			// 
			this.menuItem1.Text = "-";
			// 
			// Mnu_ActivePrintTutorial
			// 
			this.Mnu_ActivePrintTutorial.Text = "ActivePrint Tutorial";
			this.Mnu_ActivePrintTutorial.Click += new EventHandler(Mnu_ActivePrintTutorial_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.Text = "-";
			// 
			// Mnu_SecurityKey
			// 
			this.Mnu_SecurityKey.Text = "Security Key";
			this.Mnu_SecurityKey.Click += new EventHandler(Mnu_SecurityKey_Click);
			// 
			// MainForm
			// 
			this.ClientSize = new Size(176, 180);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.filesystem_ico);
			this.Controls.Add(this.filesystem_txt);
			this.Controls.Add(this.images_ico);
			this.Controls.Add(this.images_txt);
			this.Controls.Add(this.pim_ico);
			this.Controls.Add(this.pim_txt);
			this.Controls.Add(this.clipboard_ico);
			this.Controls.Add(this.clipboard_txt);
			this.Menu = this.mainMenu1;
			this.Text = "ActivePrint Mobile Client";
			this.KeyDown += new KeyEventHandler(MainForm_KeyDown);
			this.Load += new EventHandler(MainForm_Load);
		}
		#endregion

		/// <summary>
		/// The tutorial is offered once: the flag is set whether the user answers Yes or No.
		/// </summary>
		private void MainForm_Load(object sender, EventArgs e)
		{
			try
			{
				// Each Settings.Default read goes to the registry, where the flag is stored as the
				// text "True" or "False".
				if (!Settings.Default.TutorialHasBeenRead)
				{
					if (MessageBox.Show(
						"Would you like to read the ActivePrint Tutorial?  This tutorial will walk you through printing your first document with ActivePrint system.",
						"ActivePrint Tutorial",
						MessageBoxButtons.YesNo,
						MessageBoxIcon.Question,
						MessageBoxDefaultButton.Button1) == DialogResult.Yes)
					{
						ProcessEx.Execute(Resources.ActivePrintTutorialURL);
					}
					// The flag is set only after the question and the optional launch. If either
					// throws, the flag stays false and the question returns on the next load.
					Settings.Default.TutorialHasBeenRead = true;
				}
			}
			catch (Exception ex)
			{
				ErrorHandler.ShowError(ex);
			}
		}

		#region Key Strokes
		private void MainForm_KeyDown(object sender, KeyEventArgs e)
		{
			// Keys other than 1 to 4 are ignored. Each number calls the same handler as its menu
			// item.
			if (e.KeyCode == Keys.D1)
				filesystem_Click(sender, e);
			else if (e.KeyCode == Keys.D2)
				images_Click(sender, e);
			else if (e.KeyCode == Keys.D3)
				pim_Click(sender, e);
			else if (e.KeyCode == Keys.D4)
				clipboard_Click(sender, e);
		}
		#endregion

		#region Print Sources
		private void filesystem_Click(object sender, EventArgs e)
		{
			// This filter ends with an All Files entry, so any file can be queued. The picture
			// filter lists only image types.
			QueueChosenFile(FileTypes.OFDString, "The file has now been queued for printing.");
		}

		private void images_Click(object sender, EventArgs e)
		{
			QueueChosenFile(FileTypes.OFDImageString, "The picture has now been queued for printing.");
		}

		/// <summary>
		/// Queues the file the user picks, under its name without the folder, and confirms it.
		/// </summary>
		private void QueueChosenFile(string filter, string message)
		{
			try
			{
				InTheHand.WindowsMobile.Forms.OpenFileDialog dialog = new InTheHand.WindowsMobile.Forms.OpenFileDialog();

				dialog.Filter = filter;

				if (dialog.ShowDialog() == DialogResult.OK)
				{
					// The job is named without its folder. The transport's result is not checked:
					// the confirmation follows any call that returns without throwing.
					ClassicTransport.Default.SendOneFile(Path.GetFileName(dialog.FileName), FileEx.ReadAllBytes(dialog.FileName));
					MessageBox.Show(message, "ActivePrint - " + Path.GetFileName(dialog.FileName));
				}
			}
			catch (Exception ex)
			{
				ErrorHandler.ShowError(ex);
			}
		}

		private void pim_Click(object sender, EventArgs e)
		{
			// frm is declared outside the try so the catch can close a form that was created
			// before the failure.
			OutlookForm frm = null;
			try
			{
				frm = new OutlookForm();
				frm.ShowDialog();
				// Dispose runs only when ShowDialog returns normally. On an exception, the catch
				// closes the form instead.
				frm.Dispose();
			}
			catch (Exception ex)
			{
				if (frm != null)
					frm.Close();
				ErrorHandler.ShowError(ex);
			}
		}

		private void clipboard_Click(object sender, EventArgs e)
		{
			try
			{
				// False covers both an empty clipboard and content that cannot be printed.
				if (!ClipboardViewer.LaunchClipboardView())
				{
					// Shown when LaunchClipboardView returns false. A thrown exception goes to the
					// catch below instead.
					MessageBox.Show(
						"There appears to be either unprintable data, or no data on the clipboard.",
						"ActivePrint",
						MessageBoxButtons.OK,
						MessageBoxIcon.Asterisk,
						MessageBoxDefaultButton.Button1);
				}
			}
			catch (Exception ex)
			{
				ErrorHandler.ShowError(ex);
			}
		}
		#endregion

		#region menus
		private void Mnu_Exit_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		private void Mnu_SendPrintJobs_Click(object sender, EventArgs e)
		{
			try
			{
				SendPrintJobsForm frm = new SendPrintJobsForm();
				frm.ShowDialog();
			}
			catch (Exception ex) { ErrorHandler.ShowError(ex); }
		}

		private void Mnu_ViewPrintJobs_Click(object sender, EventArgs e)
		{
			try
			{
				PrintJobsForm frm = new PrintJobsForm();
				frm.ShowDialog();
			}
			catch (Exception ex) { ErrorHandler.ShowError(ex); }
		}

		private void Mnu_AboutActivePrint_Click(object sender, EventArgs e)
		{
			try
			{
				AboutForm frm = new AboutForm();
				frm.ShowDialog();
			}
			catch (Exception ex) { ErrorHandler.ShowError(ex); }
		}

		private void Mnu_PurchaseActivePrint_Click(object sender, EventArgs e)
		{
			try
			{
				PurchasePage frm = new PurchasePage();
				frm.ShowDialog();
			}
			catch (Exception ex) { ErrorHandler.ShowError(ex); }
		}

		private void Mnu_ActivePrintTutorial_Click(object sender, EventArgs e)
		{
			try
			{
				ProcessEx.Execute(Resources.ActivePrintTutorialURL);
			}
			catch (Exception ex) { ErrorHandler.ShowError(ex); }
		}

		/// <summary>
		/// The stored Signature is what the user sees as the security key.
		/// </summary>
		private void Mnu_SecurityKey_Click(object sender, EventArgs e)
		{
			try
			{
				// Reading Signature creates and stores a new GUID when none exists yet. Opening
				// this item before any send therefore fixes the key that the desktop will see.
				MessageBox.Show(Settings.Default.Signature, "Security Key");
			}
			catch (Exception ex) { ErrorHandler.ShowError(ex); }
		}
		#endregion
	}
}
