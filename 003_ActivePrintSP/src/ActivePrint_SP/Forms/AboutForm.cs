/*
 * An about screen with a picture, a text label and a Close menu item; on resize the label is
 * refitted to the window width.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace ActivePrint_SP.Forms
{
    internal class AboutForm : System.Windows.Forms.Form
    {
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.MenuItem Mnu_Close;
        private System.Windows.Forms.MainMenu mainMenu1;
	
		public AboutForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            this.Resize += new EventHandler(AboutForm_Resize);
		}

        /// <summary>
        /// Keeps a 3-pixel margin on each side: a 176-wide client area gives a label 170 wide at
        /// left 3, which matches the designer layout.
        /// </summary>
        private void AboutForm_Resize(object sender, EventArgs e)
        {
            this.label1.Left = 3;
            this.label1.Width = this.ClientSize.Width - 6;
        }

		protected override void Dispose( bool disposing )
		{
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AboutForm));
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.Mnu_Close = new System.Windows.Forms.MenuItem();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();

            // mainMenu1
            this.mainMenu1.MenuItems.Add(this.Mnu_Close);

            // Mnu_Close
            this.Mnu_Close.Text = "Close";
            this.Mnu_Close.Click += new System.EventHandler(this.Mnu_Close_Click);

            // pictureBox1
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(64, 3);
            this.pictureBox1.Size = new System.Drawing.Size(48, 48);

            // label1
            this.label1.Font = new System.Drawing.Font("Segoe Condensed", 11F, System.Drawing.FontStyle.Regular);
            this.label1.Location = new System.Drawing.Point(3, 54);
            this.label1.Size = new System.Drawing.Size(170, 126);
            this.label1.Text = "ActivePrint Mobile Client 5.0\r\n\r\nCopyright © 2003-2007 Example Software LLC. All Rig" +
                "hts Reserved";

            // AboutForm
            this.ClientSize = new System.Drawing.Size(176, 180);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.label1);
            this.Menu = this.mainMenu1;

            this.Text = "About ActivePrint Mobile Client";
        }

        private void Mnu_Close_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }
    }
}
