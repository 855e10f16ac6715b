/*
 * Shows the given text in a read-only, unwrapped multiline box that fills the window, with Print
 * and Close menu items. Print sends the text as UTF-8 bytes to
 * ClassicTransport.Default.SendOneFile under the name "clipboardcontent_text.txt", then shows a
 * confirmation.
 */
using System;
using System.Text;
using System.ComponentModel;
using System.Windows.Forms;

namespace ActivePrint_SP.Forms
{
    internal class ClipboardViewText : System.Windows.Forms.Form
    {
        private System.Windows.Forms.TextBox text_txt;
        private System.Windows.Forms.MenuItem Mnu_Print;
        private System.Windows.Forms.MenuItem Mnu_Close;
        private System.Windows.Forms.MainMenu mainMenu1;

		public ClipboardViewText(string txt)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            // Assigned after InitializeComponent, since the text box only exists once that method
            // has run.
            this.text_txt.Text = txt;

            this.Resize += new EventHandler(ClipboardViewText_Resize);
		}

        /// <summary>
        /// Fills the whole client area and drops the 3-pixel inset set in the designer layout.
        /// </summary>
        private void ClipboardViewText_Resize(object sender, EventArgs e)
        {
            this.text_txt.Left = 0;
            this.text_txt.Top = 0;
            this.text_txt.Size = this.ClientSize;
            this.text_txt.Update();
        }

		protected override void Dispose( bool disposing )
		{
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.Mnu_Print = new System.Windows.Forms.MenuItem();
            this.Mnu_Close = new System.Windows.Forms.MenuItem();
            this.text_txt = new System.Windows.Forms.TextBox();

            // mainMenu1
            this.mainMenu1.MenuItems.Add(this.Mnu_Print);
            this.mainMenu1.MenuItems.Add(this.Mnu_Close);

            // Mnu_Print
            this.Mnu_Print.Text = "Print";
            this.Mnu_Print.Click += new System.EventHandler(this.Mnu_Print_Click);

            // Mnu_Close
            this.Mnu_Close.Text = "Close";
            this.Mnu_Close.Click += new System.EventHandler(this.Mnu_Close_Click);

            // text_txt
            this.text_txt.Location = new System.Drawing.Point(3, 3);
            this.text_txt.Multiline = true;
            this.text_txt.ReadOnly = true;
            this.text_txt.Size = new System.Drawing.Size(170, 174);
            this.text_txt.WordWrap = false;

            // ClipboardViewText
            this.ClientSize = new System.Drawing.Size(176, 180);
            this.Controls.Add(this.text_txt);
            this.Menu = this.mainMenu1;

            this.Text = "ClipboardViewText";
        }

        private void Mnu_Print_Click(object sender, System.EventArgs e)
        {
            // The current box text is encoded as UTF-8, so characters outside ASCII take more than
            // one byte in the sent file.
            Transports.Classic.ClassicTransport.Default.SendOneFile("clipboardcontent_text.txt", Encoding.UTF8.GetBytes(this.text_txt.Text));

            MessageBox.Show("Clipboard content successfully queued for printing in ActivePrint.", "Success", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
        }

        private void Mnu_Close_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }
    }
}
