/*
 * Offers four kinds of Pocket Outlook items to print. Each icon and its text link share one click
 * handler, which opens a modal child form: EmailFormEx for messages, or StandardPIM for
 * appointments, contacts or tasks. Every child form receives the single OutlookSession that the
 * constructor opens, and this form's Dispose releases that session. Resizing stretches the heading
 * and the four links to the form's width.
 */
using System;
using System.Windows.Forms;

using ActivePrint.Helpers;
using InTheHand.WindowsMobile.PocketOutlook;


namespace ActivePrint.Forms
{
	internal class OutlookForm : System.Windows.Forms.Form
	{
		#region WinForms Generated Members
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.PictureBox appointments_ico;
		private System.Windows.Forms.PictureBox contacts_ico;
		private System.Windows.Forms.PictureBox tasks_ico;
		private System.Windows.Forms.PictureBox email_ico;
		private OpenNETCF.Windows.Forms.LinkLabel email_txt;
		private OpenNETCF.Windows.Forms.LinkLabel appointments_txt;
		private OpenNETCF.Windows.Forms.LinkLabel contacts_txt;
		private OpenNETCF.Windows.Forms.LinkLabel tasks_txt;

		private System.Windows.Forms.MenuItem Mnu_Close;

		/// <summary>
		/// Opened once in the constructor and passed to every child form. Because Dispose releases
		/// it, child forms must be closed before this form is disposed.
		/// </summary>
		private OutlookSession _session;
		private System.Windows.Forms.MainMenu mainMenu1;
		#endregion

		public OutlookForm()
		{
			
			InitializeComponent();

			_session = new OutlookSession();
			email_txt.LinkBehavior = OpenNETCF.Windows.Forms.LinkBehavior.NeverUnderline;
			appointments_txt.LinkBehavior = OpenNETCF.Windows.Forms.LinkBehavior.NeverUnderline;
			contacts_txt.LinkBehavior = OpenNETCF.Windows.Forms.LinkBehavior.NeverUnderline;
			tasks_txt.LinkBehavior = OpenNETCF.Windows.Forms.LinkBehavior.NeverUnderline;
			this.Resize += new EventHandler(OutlookForm_Resize);
		}
		
		/// <summary>
		/// Width example: with a form width of 240 and email_txt.Left at 87, each link becomes 240
		/// - 87 - 3 = 150 pixels wide, and the heading becomes 234. The other three links copy the
		/// email link's width because all four start at the same left edge.
		/// </summary>
		private void OutlookForm_Resize(object sender, EventArgs e)
		{
			label1.Width = this.Width - 6;
			this.email_txt.Width = this.Width - this.email_txt.Left - 3;
			this.appointments_txt.Width = this.email_txt.Width;
			this.contacts_txt.Width = this.email_txt.Width;
			this.tasks_txt.Width = this.email_txt.Width;
		}


		/// <summary>
		/// The session is released first, then the form itself, and then a garbage collection is
		/// forced. Any exception thrown by the forced collection is caught and ignored.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			_session.Dispose();
			base.Dispose( disposing );
			try {
				GC.Collect();
			}catch(Exception ex) { ex.ToString(); }
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OutlookForm));
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.label1 = new System.Windows.Forms.Label();
			this.appointments_ico = new System.Windows.Forms.PictureBox();
			this.contacts_ico = new System.Windows.Forms.PictureBox();
			this.tasks_ico = new System.Windows.Forms.PictureBox();
			this.email_ico = new System.Windows.Forms.PictureBox();
			this.email_txt = new OpenNETCF.Windows.Forms.LinkLabel();
			this.appointments_txt = new OpenNETCF.Windows.Forms.LinkLabel();
			this.contacts_txt = new OpenNETCF.Windows.Forms.LinkLabel();
			this.tasks_txt = new OpenNETCF.Windows.Forms.LinkLabel();
			this.Mnu_Close = new System.Windows.Forms.MenuItem();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.Mnu_Close);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(3, 0);
			this.label1.Size = new System.Drawing.Size(234, 32);
			this.label1.Text = "What Mobile Outlook items would you like to print?";
			// 
			// appointments_ico
			// 
			this.appointments_ico.Image = ((System.Drawing.Image)(resources.GetObject("appointments_ico.Image")));
			this.appointments_ico.Location = new System.Drawing.Point(49, 73);
			this.appointments_ico.Size = new System.Drawing.Size(32, 32);
			this.appointments_ico.Click += new System.EventHandler(this.appointments_Click);
			// 
			// contacts_ico
			// 
			this.contacts_ico.Image = ((System.Drawing.Image)(resources.GetObject("contacts_ico.Image")));
			this.contacts_ico.Location = new System.Drawing.Point(49, 111);
			this.contacts_ico.Size = new System.Drawing.Size(32, 32);
			this.contacts_ico.Click += new System.EventHandler(this.contacts_Click);
			// 
			// tasks_ico
			// 
			this.tasks_ico.Image = ((System.Drawing.Image)(resources.GetObject("tasks_ico.Image")));
			this.tasks_ico.Location = new System.Drawing.Point(49, 149);
			this.tasks_ico.Size = new System.Drawing.Size(32, 32);
			this.tasks_ico.Click += new System.EventHandler(this.tasks_Click);
			// 
			// email_ico
			// 
			this.email_ico.Image = ((System.Drawing.Image)(resources.GetObject("email_ico.Image")));
			this.email_ico.Location = new System.Drawing.Point(49, 35);
			this.email_ico.Size = new System.Drawing.Size(32, 32);
			this.email_ico.Click += new System.EventHandler(this.email_Click);
			// 
			// email_txt
			// 
			this.email_txt.ActiveLinkColor = System.Drawing.Color.Black;
			this.email_txt.AutoSize = false;
			this.email_txt.DisabledLinkColor = System.Drawing.Color.Black;
			this.email_txt.LinkColor = System.Drawing.Color.Black;
			this.email_txt.Location = new System.Drawing.Point(87, 35);
			this.email_txt.Size = new System.Drawing.Size(105, 32);
			this.email_txt.Text = "Email and SMS Messages";
			this.email_txt.VisitedLinkColor = System.Drawing.Color.Black;
			this.email_txt.Click += new System.EventHandler(this.email_Click);
			// 
			// appointments_txt
			// 
			this.appointments_txt.ActiveLinkColor = System.Drawing.Color.Black;
			this.appointments_txt.AutoSize = false;
			this.appointments_txt.DisabledLinkColor = System.Drawing.Color.Black;
			this.appointments_txt.LinkColor = System.Drawing.Color.Black;
			this.appointments_txt.Location = new System.Drawing.Point(87, 73);
			this.appointments_txt.Size = new System.Drawing.Size(105, 32);
			this.appointments_txt.Text = "Outlook Appointments";
			this.appointments_txt.VisitedLinkColor = System.Drawing.Color.Black;
			this.appointments_txt.Click += new System.EventHandler(this.appointments_Click);
			// 
			// contacts_txt
			// 
			this.contacts_txt.ActiveLinkColor = System.Drawing.Color.Black;
			this.contacts_txt.AutoSize = false;
			this.contacts_txt.DisabledLinkColor = System.Drawing.Color.Black;
			this.contacts_txt.LinkColor = System.Drawing.Color.Black;
			this.contacts_txt.Location = new System.Drawing.Point(87, 111);
			this.contacts_txt.Size = new System.Drawing.Size(105, 32);
			this.contacts_txt.Text = "Outlook Contacts";
			this.contacts_txt.VisitedLinkColor = System.Drawing.Color.Black;
			this.contacts_txt.Click += new System.EventHandler(this.contacts_Click);
			// 
			// tasks_txt
			// 
			this.tasks_txt.ActiveLinkColor = System.Drawing.Color.Black;
			this.tasks_txt.AutoSize = false;
			this.tasks_txt.DisabledLinkColor = System.Drawing.Color.Black;
			this.tasks_txt.LinkColor = System.Drawing.Color.Black;
			this.tasks_txt.Location = new System.Drawing.Point(87, 149);
			this.tasks_txt.Size = new System.Drawing.Size(105, 32);
			this.tasks_txt.Text = "Outlook Tasks";
			this.tasks_txt.VisitedLinkColor = System.Drawing.Color.Black;
			this.tasks_txt.Click += new System.EventHandler(this.tasks_Click);
			// 
			// Mnu_Close
			// 
			this.Mnu_Close.Text = "Close";
			this.Mnu_Close.Click += new System.EventHandler(this.Mnu_Close_Click);
			// 
			// OutlookForm
			// 
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.tasks_txt);
			this.Controls.Add(this.contacts_txt);
			this.Controls.Add(this.appointments_txt);
			this.Controls.Add(this.email_txt);
			this.Controls.Add(this.email_ico);
			this.Controls.Add(this.tasks_ico);
			this.Controls.Add(this.contacts_ico);
			this.Controls.Add(this.appointments_ico);
			this.Controls.Add(this.label1);
			this.Menu = this.mainMenu1;
			this.MinimizeBox = false;
			this.Text = "ActivePrint - Pocket Outlook Items";
			this.Load += new System.EventHandler(this.OutlookForm_Load);
		}
		#endregion

		private void OutlookForm_Load(object sender, EventArgs e)
		{
		}

		private void email_Click(object sender, EventArgs e)
		{
			EmailFormEx frmemail = null;
			try {
				// The child form is disposed after its dialog closes, or before the error is shown
				// if it fails.
				frmemail = new EmailFormEx(_session);
				frmemail.ShowDialog();
				frmemail.Dispose();
			}catch(Exception ex) {
				ex.ToString();
				if(frmemail != null)
					frmemail.Dispose();
				ErrorHandler.ShowError(ex);
			}
		}

		private void appointments_Click(object sender, EventArgs e)
		{
			StandardPIM frmappoin = null;
			try 
			{
				// StandardPIM handles appointments, contacts and tasks. Only the item type passed
				// here differs, and the contacts and tasks handlers follow the same dispose
				// pattern.
				frmappoin = new StandardPIM(_session, POOM.StandardPOOMItemTypes.Appointments);
				frmappoin.ShowDialog();
				frmappoin.Dispose();
			} catch(Exception ex) {
				ex.ToString();
				if(frmappoin != null)
					frmappoin.Dispose();
				ErrorHandler.ShowError(ex);
			}
		}

		private void contacts_Click(object sender, EventArgs e)
		{
			StandardPIM frmContacts = null;
			try {
				frmContacts = new StandardPIM(_session, POOM.StandardPOOMItemTypes.Contacts);
				frmContacts.ShowDialog();
				frmContacts.Dispose();
			}catch(Exception ex) {
				ex.ToString();
				if(frmContacts != null)
					frmContacts.Dispose();
				ErrorHandler.ShowError(ex);
			}
		}

		private void tasks_Click(object sender, EventArgs e)
		{
			StandardPIM frmTask = null;
			try {
				frmTask = new StandardPIM(_session, POOM.StandardPOOMItemTypes.Tasks);
				frmTask.ShowDialog();
				frmTask.Dispose();
			}catch(Exception ex) {
				ex.ToString();
				if(frmTask != null)
					frmTask.Dispose();
				ErrorHandler.ShowError(ex);
			}
		}

		/// <summary>
		/// Handles the Click event of the Mnu_Close control
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Mnu_Close_Click(object sender, EventArgs e)
		{
			this.Close();
		}
	}
	
}
