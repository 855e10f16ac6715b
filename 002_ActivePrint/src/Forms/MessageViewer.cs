using System;
using System.Windows.Forms;
using ActivePrint.Helpers;


namespace ActivePrint.Forms
{
	/// <summary>
	/// Summary description for MessageViewer.
	/// </summary>
	internal class MessageViewer : System.Windows.Forms.Form
	{
		#region WinForms Generated Members
		/// <summary>
		/// Read-only, multiline and without word wrap, so long lines scroll sideways instead of
		/// wrapping.
		/// </summary>
		private System.Windows.Forms.TextBox message_txt;
		private System.Windows.Forms.MenuItem Mnu_Close;
		private System.Windows.Forms.MainMenu mainMenu1;
		#endregion

		/// <summary>
		/// Initializes a new instance of the <see cref="MessageViewer"/> class.
		/// </summary>
		/// <param name="title">Title.</param>
		/// <param name="msg">Message.</param>
		public MessageViewer(string title, string msg)
		{
			// The title and message must be set after this call, because it assigns the
			// placeholder caption "MessageViewer".
			InitializeComponent();
			this.Text = title;
			this.message_txt.Text = msg;
			this.Resize += new EventHandler(MessageViewer_Resize);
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
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.Mnu_Close = new System.Windows.Forms.MenuItem();
			this.message_txt = new System.Windows.Forms.TextBox();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.Mnu_Close);
			// 
			// Mnu_Close
			// 
			this.Mnu_Close.Text = "Close";
			this.Mnu_Close.Click += new System.EventHandler(this.Mnu_Close_Click);
			// 
			// message_txt
			// 
			this.message_txt.Location = new System.Drawing.Point(3, 3);
			this.message_txt.MaxLength = 131068;
			this.message_txt.Multiline = true;
			this.message_txt.ReadOnly = true;
			this.message_txt.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.message_txt.Size = new System.Drawing.Size(234, 182);
			this.message_txt.WordWrap = false;
			// 
			// MessageViewer
			// 
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.message_txt);
			this.Menu = this.mainMenu1;
			this.MinimizeBox = false;
			this.Text = "MessageViewer";
			this.Load += new System.EventHandler(this.MessageViewer_Load);
		}
		#endregion

		/// <summary>
		/// Handles the Load event of the MessageViewer 
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void MessageViewer_Load(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Handles the Resize event of the MessageViewer 
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void MessageViewer_Resize(object sender, EventArgs e)
		{
			// The text box fills the whole client area. The designer's 3px inset and 234x182 size
			// hold only until the first resize.
			this.message_txt.Left = 0;
			this.message_txt.Top = 0;
			this.message_txt.Size = this.ClientSize;
		}

		/// <summary>
		/// Handles the Click event of the Mnu_Close to close the window 
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void Mnu_Close_Click(object sender, EventArgs e)
		{
			this.Close();
		}
	}
}
