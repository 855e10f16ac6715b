/*
 * Shows a block of text loaded from the form's resource file, with a single Close menu item, and
 * keeps the label matched to the form's size.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace ActivePrint.Forms
{
	internal class ClassicMessage : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.MenuItem Mnu_Close;
		private System.Windows.Forms.MainMenu mainMenu1;

		public ClassicMessage()
		{
			InitializeComponent();
			// The handler is attached after InitializeComponent, so setting ClientSize there does
			// not run it. The label keeps its designer bounds of (3,0) and 234x125 until a later
			// resize.
			Resize += new EventHandler(ClassicMessage_Resize);
		}

		/// <summary>
		/// Keeps the label sized to the client area less its 3-pixel offset so the text rewraps
		/// whenever the form is resized.
		/// </summary>
		private void ClassicMessage_Resize(object sender, EventArgs e)
		{
			label1.Left = 3;
			label1.Top = 3;
			label1.Size = new Size(ClientSize.Width - 3, ClientSize.Height - 3);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

		#region Designer generated code
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ClassicMessage));
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.label1 = new System.Windows.Forms.Label();
            this.Mnu_Close = new System.Windows.Forms.MenuItem();
            this.mainMenu1.MenuItems.Add(this.Mnu_Close);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(3, 0);
            this.label1.Size = new System.Drawing.Size(234, 125);
            this.label1.Text = resources.GetString("label1.Text");
            // 
            // Mnu_Close
            // 
            this.Mnu_Close.Text = "Close";
            this.Mnu_Close.Click += new System.EventHandler(this.Mnu_Close_Click);
            // 
            // ClassicMessage
            // 
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.label1);
            this.Menu = this.mainMenu1;
            this.MinimizeBox = false;
            this.Text = "ActivePrint - Print Through ActiveSync";

        }

		#endregion

		private void Mnu_Close_Click(object sender, System.EventArgs e)
		{
			Close();
		}
	}
}
