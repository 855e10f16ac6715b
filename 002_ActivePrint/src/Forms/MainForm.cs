using System;
using System.Windows.Forms;
using System.IO;

using ActivePrint.Transports.Classic;
using ActivePrint.Helpers;

using ActivePrint.Properties;
using ActivePrint.Internals;

namespace ActivePrint.Forms
{
	/// <summary>
	/// Start screen that offers each print source. Every handler catches its own exceptions and
	/// passes them to ErrorHandler, so one failed action leaves the form open.
	/// </summary>
	internal class MainForm : System.Windows.Forms.Form 
	{
		#region WinForms Generated Members

		private System.Windows.Forms.Label label1;
		private OpenNETCF.Windows.Forms.LinkLabel filesystem_txt;
		private OpenNETCF.Windows.Forms.LinkLabel pim_txt;
		private OpenNETCF.Windows.Forms.LinkLabel clipboard_txt;
		private System.Windows.Forms.PictureBox filesystem_ico;
		private System.Windows.Forms.PictureBox images_ico;
		private OpenNETCF.Windows.Forms.LinkLabel images_txt;
		private System.Windows.Forms.PictureBox clipboard_ico;
		private System.Windows.Forms.PictureBox pim_ico;
		private System.Windows.Forms.OpenFileDialog ofd_files;
		private System.Windows.Forms.OpenFileDialog ofd_images;
		private System.Windows.Forms.MenuItem Mnu_PrintJobs;
		private System.Windows.Forms.MenuItem Mnu_SendPrintJobs;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem Mnu_ViewPrintJobs;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem Mnu_AboutActivePrint;
		private System.Windows.Forms.MenuItem menuItem4;
		private System.Windows.Forms.MenuItem Mnu_ActivePrintTutorial;
		private System.Windows.Forms.MenuItem menuItem6;
		private System.Windows.Forms.MenuItem Mnu_SecurityKey;
		private System.Windows.Forms.MenuItem Mnu_PurchaseActivePrint;
		private System.Windows.Forms.MainMenu mainMenu1;
		#endregion

		/// <summary>
		/// Initializes a new instance of the <see cref="MainForm"/> class.
		/// </summary>
		public MainForm()
		{
			// This must run first, because the try block below uses the controls it creates.
			InitializeComponent();
			// If setting a dialog filter throws, the underline settings after it are skipped. The
			// Resize hookup sits outside the try block, so it still runs.
			try 
			{
				ofd_files.Filter = FileTypes.OFDString;
				ofd_images.Filter = FileTypes.OFDImageString;
				filesystem_txt.LinkBehavior = OpenNETCF.Windows.Forms.LinkBehavior.NeverUnderline;
				pim_txt.LinkBehavior = OpenNETCF.Windows.Forms.LinkBehavior.NeverUnderline;
				clipboard_txt.LinkBehavior = OpenNETCF.Windows.Forms.LinkBehavior.NeverUnderline;
				images_txt.LinkBehavior = OpenNETCF.Windows.Forms.LinkBehavior.NeverUnderline;
			} catch(Exception ex) {
				ErrorHandler.ShowError(ex);
			}
			this.Resize += new EventHandler(MainForm_Resize);
		}

		/// <summary>
		/// Handles the Resize event of the MainForm 
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void MainForm_Resize(object sender, EventArgs e)
		{
			// label1 sits at x = 3, so subtracting 6 leaves a 3px margin on each side. For
			// example, 240 - 6 = 234, which matches the designer width.
			label1.Width = this.Width - 6;
			// The text stretches to 3px short of the right edge, e.g. 240 - 50 - 3 = 187. All four
			// link labels share Left = 50, so they reuse this width.
			this.filesystem_txt.Width = this.Width - this.filesystem_txt.Left - 3;
			this.images_txt.Width = this.filesystem_txt.Width;
			this.pim_txt.Width = this.filesystem_txt.Width;
			this.clipboard_txt.Width = this.filesystem_txt.Width;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true to release managed resources.</param>
		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.Mnu_PrintJobs = new System.Windows.Forms.MenuItem();
			this.Mnu_SendPrintJobs = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.Mnu_ViewPrintJobs = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.Mnu_AboutActivePrint = new System.Windows.Forms.MenuItem();
			this.Mnu_PurchaseActivePrint = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.Mnu_ActivePrintTutorial = new System.Windows.Forms.MenuItem();
			this.menuItem6 = new System.Windows.Forms.MenuItem();
			this.Mnu_SecurityKey = new System.Windows.Forms.MenuItem();
			this.label1 = new System.Windows.Forms.Label();
			this.filesystem_txt = new OpenNETCF.Windows.Forms.LinkLabel();
			this.pim_txt = new OpenNETCF.Windows.Forms.LinkLabel();
			this.clipboard_txt = new OpenNETCF.Windows.Forms.LinkLabel();
			this.filesystem_ico = new System.Windows.Forms.PictureBox();
			this.images_ico = new System.Windows.Forms.PictureBox();
			this.images_txt = new OpenNETCF.Windows.Forms.LinkLabel();
			this.clipboard_ico = new System.Windows.Forms.PictureBox();
			this.pim_ico = new System.Windows.Forms.PictureBox();
			this.ofd_files = new System.Windows.Forms.OpenFileDialog();
			this.ofd_images = new System.Windows.Forms.OpenFileDialog();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.Mnu_PrintJobs);
			this.mainMenu1.MenuItems.Add(this.menuItem2);
			// 
			// Mnu_PrintJobs
			// 
			this.Mnu_PrintJobs.MenuItems.Add(this.Mnu_SendPrintJobs);
			this.Mnu_PrintJobs.MenuItems.Add(this.menuItem1);
			this.Mnu_PrintJobs.MenuItems.Add(this.Mnu_ViewPrintJobs);
			this.Mnu_PrintJobs.Text = "Print Jobs";
			// 
			// Mnu_SendPrintJobs
			// 
			this.Mnu_SendPrintJobs.Text = "Send Print Jobs";
			this.Mnu_SendPrintJobs.Click += new System.EventHandler(this.Mnu_SendPrintJobs_Click);
			// 
			// menuItem1
			// 
			this.menuItem1.Text = "-";
			// 
			// Mnu_ViewPrintJobs
			// 
			this.Mnu_ViewPrintJobs.Text = "View Current Print Jobs";
			this.Mnu_ViewPrintJobs.Click += new System.EventHandler(this.Mnu_ViewPrintJobs_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.MenuItems.Add(this.Mnu_AboutActivePrint);
			this.menuItem2.MenuItems.Add(this.Mnu_PurchaseActivePrint);
			this.menuItem2.MenuItems.Add(this.menuItem4);
			this.menuItem2.MenuItems.Add(this.Mnu_ActivePrintTutorial);
			this.menuItem2.MenuItems.Add(this.menuItem6);
			this.menuItem2.MenuItems.Add(this.Mnu_SecurityKey);
			this.menuItem2.Text = "Help";
			// 
			// Mnu_AboutActivePrint
			// 
			this.Mnu_AboutActivePrint.Text = "About ActivePrint";
			this.Mnu_AboutActivePrint.Click += new System.EventHandler(this.Mnu_AboutActivePrint_Click);
			// 
			// Mnu_PurchaseActivePrint
			// 
			this.Mnu_PurchaseActivePrint.Text = "Purchase ActivePrint";
			this.Mnu_PurchaseActivePrint.Click += new System.EventHandler(this.Mnu_PurchaseActivePrint_Click);
			// 
			// menuItem4
			// 
			this.menuItem4.Text = "-";
			// 
			// Mnu_ActivePrintTutorial
			// 
			this.Mnu_ActivePrintTutorial.Text = "ActivePrint Tutorial";
			this.Mnu_ActivePrintTutorial.Click += new System.EventHandler(this.Mnu_ActivePrintTutorial_Click);
			// 
			// menuItem6
			// 
			this.menuItem6.Text = "-";
			// 
			// Mnu_SecurityKey
			// 
			this.Mnu_SecurityKey.Text = "Security Key";
			this.Mnu_SecurityKey.Click += new System.EventHandler(this.Mnu_SecurityKey_Click);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(3, 0);
			this.label1.Size = new System.Drawing.Size(234, 20);
			this.label1.Text = "What would you like to print:";
			// 
			// filesystem_txt
			// 
			this.filesystem_txt.ActiveLinkColor = System.Drawing.Color.Black;
			this.filesystem_txt.AutoSize = false;
			this.filesystem_txt.DisabledLinkColor = System.Drawing.Color.Black;
			this.filesystem_txt.LinkColor = System.Drawing.Color.Black;
			this.filesystem_txt.Location = new System.Drawing.Point(50, 23);
			this.filesystem_txt.Size = new System.Drawing.Size(178, 32);
			this.filesystem_txt.Text = "Print a File";
			this.filesystem_txt.VisitedLinkColor = System.Drawing.Color.Black;
			this.filesystem_txt.Click += new System.EventHandler(this.filesystem_Click);
			// 
			// pim_txt
			// 
			this.pim_txt.ActiveLinkColor = System.Drawing.Color.Black;
			this.pim_txt.AutoSize = false;
			this.pim_txt.DisabledLinkColor = System.Drawing.Color.Black;
			this.pim_txt.LinkColor = System.Drawing.Color.Black;
			this.pim_txt.Location = new System.Drawing.Point(50, 99);
			this.pim_txt.Size = new System.Drawing.Size(178, 32);
			this.pim_txt.Text = "Print Mobile Outlook Items or Inbox/SMS Messages";
			this.pim_txt.VisitedLinkColor = System.Drawing.Color.Black;
			this.pim_txt.Click += new System.EventHandler(this.pim_Click);
			// 
			// clipboard_txt
			// 
			this.clipboard_txt.ActiveLinkColor = System.Drawing.Color.Black;
			this.clipboard_txt.AutoSize = false;
			this.clipboard_txt.DisabledLinkColor = System.Drawing.Color.Black;
			this.clipboard_txt.LinkColor = System.Drawing.Color.Black;
			this.clipboard_txt.Location = new System.Drawing.Point(50, 137);
			this.clipboard_txt.Size = new System.Drawing.Size(178, 32);
			this.clipboard_txt.Text = "Print Contents from the Clipboard";
			this.clipboard_txt.VisitedLinkColor = System.Drawing.Color.Black;
			this.clipboard_txt.Click += new System.EventHandler(this.clipboard_Click);
			// 
			// filesystem_ico
			// 
			this.filesystem_ico.Image = ((System.Drawing.Image)(resources.GetObject("filesystem_ico.Image")));
			this.filesystem_ico.Location = new System.Drawing.Point(12, 23);
			this.filesystem_ico.Size = new System.Drawing.Size(32, 32);
			this.filesystem_ico.Click += new System.EventHandler(this.filesystem_Click);
			// 
			// images_ico
			// 
			this.images_ico.Image = ((System.Drawing.Image)(resources.GetObject("images_ico.Image")));
			this.images_ico.Location = new System.Drawing.Point(12, 61);
			this.images_ico.Size = new System.Drawing.Size(32, 32);
			this.images_ico.Click += new System.EventHandler(this.images_Click);
			// 
			// images_txt
			// 
			this.images_txt.ActiveLinkColor = System.Drawing.Color.Black;
			this.images_txt.AutoSize = false;
			this.images_txt.DisabledLinkColor = System.Drawing.Color.Black;
			this.images_txt.LinkColor = System.Drawing.Color.Black;
			this.images_txt.Location = new System.Drawing.Point(50, 61);
			this.images_txt.Size = new System.Drawing.Size(178, 32);
			this.images_txt.Text = "Print a Picture";
			this.images_txt.VisitedLinkColor = System.Drawing.Color.Black;
			this.images_txt.Click += new System.EventHandler(this.images_Click);
			// 
			// clipboard_ico
			// 
			this.clipboard_ico.Image = ((System.Drawing.Image)(resources.GetObject("clipboard_ico.Image")));
			this.clipboard_ico.Location = new System.Drawing.Point(12, 137);
			this.clipboard_ico.Size = new System.Drawing.Size(32, 32);
			this.clipboard_ico.Click += new System.EventHandler(this.clipboard_Click);
			// 
			// pim_ico
			// 
			this.pim_ico.Image = ((System.Drawing.Image)(resources.GetObject("pim_ico.Image")));
			this.pim_ico.Location = new System.Drawing.Point(12, 99);
			this.pim_ico.Size = new System.Drawing.Size(32, 32);
			this.pim_ico.Click += new System.EventHandler(this.pim_Click);
			// 
			// MainForm
			// 
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.clipboard_ico);
			this.Controls.Add(this.pim_ico);
			this.Controls.Add(this.images_ico);
			this.Controls.Add(this.images_txt);
			this.Controls.Add(this.filesystem_ico);
			this.Controls.Add(this.clipboard_txt);
			this.Controls.Add(this.pim_txt);
			this.Controls.Add(this.filesystem_txt);
			this.Controls.Add(this.label1);
			this.Menu = this.mainMenu1;
			this.MinimizeBox = false;
			this.Text = "ActivePrint Mobile Client";
			this.Load += new System.EventHandler(this.MainForm_Load);
		}
		#endregion

		/// <summary>
		/// Handles the Load event of the MainForm 
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void MainForm_Load(object sender, EventArgs e)
		{
			try 
			{
				// The prompt appears only while the flag is false. The flag is set whether the
				// user answers Yes or No, so they are asked once.
				if(!Settings.Default.TutorialHasBeenRead) {
					if(MessageBox.Show(
						"Would you like to read the ActivePrint Tutorial?  This tutorial will walk you through printing your first document with ActivePrint system.",
						"ActivePrint Tutorial",
						MessageBoxButtons.YesNo,
						MessageBoxIcon.Question,
						MessageBoxDefaultButton.Button1) == DialogResult.Yes)
					{
						// If opening the tutorial throws, the next line is skipped and the flag
						// stays false, so the prompt appears again on the next load.
						ProcessEx.Execute(Resources.ActivePrintTutorialURL);
					}
					Settings.Default.TutorialHasBeenRead = true;
				}

			} catch(Exception ex) {
				ErrorHandler.ShowError(ex);
			}
		}


		#region Print from Files and Images Events
		/// <summary>
		/// Handles the Click event of the images control to print from images 
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void images_Click(object sender, EventArgs e)
		{
			try 
			{
				// Clearing the name keeps the previous pick from appearing in the dialog.
				ofd_images.FileName = String.Empty;
				DialogResult res = ofd_images.ShowDialog();
			
				if(res == DialogResult.OK)
				{
					// Only the file name, without its path, is sent, together with the whole file
					// read into memory. The confirmation is shown only if the send returns without
					// throwing.
					ClassicTransport.Default.SendOneFile(Path.GetFileName(ofd_images.FileName),FileEx.ReadAllBytes(ofd_images.FileName));
					MessageBox.Show("The picture has now been queued for printing.","ActivePrint - " + Path.GetFileName(ofd_images.FileName));
				}

			} catch(Exception ex) {
				ErrorHandler.ShowError(ex);
			} 
		}

		/// <summary>
		/// Handles the Click event of the filesystem control to print from the filesystem 
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void filesystem_Click(object sender, EventArgs e)
		{
			try 
			{
				// Clearing the name keeps the previous pick from appearing in the dialog.
				ofd_files.FileName = String.Empty;
				DialogResult res = ofd_files.ShowDialog();
			
				if(res == DialogResult.OK)
				{
					// Same flow as for pictures, but the dialog uses the general file filter
					// instead of the image filter.
					ClassicTransport.Default.SendOneFile(Path.GetFileName(ofd_files.FileName),FileEx.ReadAllBytes(ofd_files.FileName));
					MessageBox.Show("The file has now been queued for printing.","ActivePrint - " + Path.GetFileName(ofd_files.FileName));
				}
			} catch(Exception ex) {
				ErrorHandler.ShowError(ex);
			}
		}
		#endregion

		#region Print mobile outlook object Events
		/// <summary>
		/// Handles the Click event of the pim control to print from mobile outlook objects 
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void pim_Click(object sender, EventArgs e)
		{
			try
			{
				OutlookForm frm = new OutlookForm();
				frm.ShowDialog();
			} catch(Exception ex) {
				ErrorHandler.ShowError(ex);
			}
		}
		#endregion
		
		#region Print from Clipboard events
		/// <summary>
		/// Handles the Click event of the clipboard control to print from the clipboard 
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void clipboard_Click(object sender, EventArgs e)
		{
			try 
			{
				// A false result covers both an empty clipboard and content that cannot be
				// printed, and the message below names both cases.
				if(!ClipboardViewer.LaunchClipboardView()) {
					MessageBox.Show(
						"There appears to be either unprintable data, or no data on the clipboard.",
						"ActivePrint",
						MessageBoxButtons.OK,
						MessageBoxIcon.Asterisk,
						MessageBoxDefaultButton.Button1);
				}
			} catch(Exception ex) {
				ErrorHandler.ShowError(ex);
			}
		}
		#endregion

		#region Menu items events

		/// <summary>
		/// Handles the Click event of the Mnu_ViewPrintJobs control to see print jobs 
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void Mnu_ViewPrintJobs_Click(object sender, EventArgs e)
		{
			try 
			{
				PrintJobsForm frm = new PrintJobsForm();
				frm.ShowDialog();
			} catch(Exception ex) {
				ErrorHandler.ShowError(ex);
			}
		}

		/// <summary>
		/// Handles the Click event of the Mnu_AboutActivePrint control to run the ActivePrint About box 
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void Mnu_AboutActivePrint_Click(object sender, EventArgs e)
		{
			try 
			{
				AboutForm frm = new AboutForm();
				frm.ShowDialog();
			}
			catch(Exception ex) 
			{
				ErrorHandler.ShowError(ex);
			}
		}

		/// <summary>
		/// Handles the Click event of the Mnu_ActivePrintTutorial control to view the ActivePrint Tutorial 
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void Mnu_ActivePrintTutorial_Click(object sender, EventArgs e)
		{
			try {
				ProcessEx.Execute(Resources.ActivePrintTutorialURL);
			} catch(Exception ex) {
				ErrorHandler.ShowError(ex);
			}
		}

		/// <summary>
		/// Handles the Click event of the Mnu_SecurityKey control to view the securit key 
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void Mnu_SecurityKey_Click(object sender, EventArgs e)
		{
			try {
                // The stored Signature setting is what the user sees as the security key.
                MessageBox.Show(Settings.Default.Signature, "Security Key");
			} catch(Exception ex) {
				ErrorHandler.ShowError(ex);
			}
		}

		/// <summary>
		/// Handles the Click event of the Mnu_PurchaseActivePrint control to run the PurchasePage 
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void Mnu_PurchaseActivePrint_Click(object sender, EventArgs e)
		{
			try {
				PurchasePage frm = new PurchasePage();
				frm.ShowDialog();
			} catch(Exception ex) {
				ErrorHandler.ShowError(ex);
			}
		}

		/// <summary>
		/// Opens the form that sends the queued print jobs, and waits for it to close.
		/// </summary>
		private void Mnu_SendPrintJobs_Click(object sender, EventArgs e)
		{
			try 
			{
				SendPrintJobsForm frm = new SendPrintJobsForm();
				frm.ShowDialog();
			} catch(Exception ex) {
				ErrorHandler.ShowError(ex);
			}
		}

		#endregion

	}
}
