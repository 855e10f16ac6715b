/*
 * A window that shows a resource string in a label filling the whole client area, with a Close
 * menu item that closes the window.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace ActivePrint_SP.Forms
{
    internal class ClassicMessage : System.Windows.Forms.Form
    {
        private System.Windows.Forms.MenuItem Mnu_Close;  
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.MainMenu mainMenu1;

		public ClassicMessage()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            this.Resize += new EventHandler(ClassicMessage_Resize);
		}

        /// <summary>
        /// Refits the label to the full client area on each resize, so the designer's fixed 176×180
        /// size never crops the text.
        /// </summary>
        private void ClassicMessage_Resize(object sender, EventArgs e)
        {
            this.label1.Left = 0;
            this.label1.Top = 0;
            this.label1.Size = this.ClientSize;
        }

		protected override void Dispose( bool disposing )
		{
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ClassicMessage));
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.Mnu_Close = new System.Windows.Forms.MenuItem();
            this.label1 = new System.Windows.Forms.Label();

            // mainMenu1
            this.mainMenu1.MenuItems.Add(this.Mnu_Close);

            // Mnu_Close
            this.Mnu_Close.Text = "Close";
            this.Mnu_Close.Click += new System.EventHandler(this.Mnu_Close_Click);

            // label1
            this.label1.Font = new System.Drawing.Font("Segoe Condensed", 9F, System.Drawing.FontStyle.Regular);
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Size = new System.Drawing.Size(176, 180);
            this.label1.Text = resources.GetString("label1.Text");

            // ClassicMessage
            this.ClientSize = new System.Drawing.Size(176, 180);
            this.Controls.Add(this.label1);
            this.Menu = this.mainMenu1;

            this.Text = "ActivePrint - Print Through ActiveSync";
        }

        private void Mnu_Close_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }
    }
}
