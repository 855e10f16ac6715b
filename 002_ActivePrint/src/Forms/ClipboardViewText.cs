/*
 * Shows text read-only in a multiline, unwrapped box and can queue it for printing. Print sends
 * the box's current text as UTF-8 bytes under the fixed name clipboardcontent_text.txt through
 * ClassicTransport.Default.SendOneFile, then confirms in a message box.
 */
using System;
using System.Text;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using ActivePrint.Transports.Classic;

namespace ActivePrint.Forms
{
	internal class ClipboardViewText : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox text_txt;
		private System.Windows.Forms.MenuItem Mnu_Print;
		private System.Windows.Forms.MenuItem Mnu_Close;
		private System.Windows.Forms.MainMenu mainMenu1;

		public ClipboardViewText(string txt)
		{
			InitializeComponent();
			text_txt.Text = txt;
			this.Resize += new EventHandler(ClipboardViewText_Resize);
		}

		/// <summary>
		/// Makes the text box fill the whole client area from (0,0), which drops the designer's
		/// 3-pixel inset from the first resize on.
		/// </summary>
		private void ClipboardViewText_Resize(object sender, EventArgs e)
		{
			text_txt.Left = 0;
			text_txt.Top = 0;
			text_txt.Size = ClientSize;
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ClipboardViewText));
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.Mnu_Print = new System.Windows.Forms.MenuItem();
            this.Mnu_Close = new System.Windows.Forms.MenuItem();
            this.text_txt = new System.Windows.Forms.TextBox();
            this.mainMenu1.MenuItems.Add(this.Mnu_Print);
            this.mainMenu1.MenuItems.Add(this.Mnu_Close);
            // 
            // Mnu_Print
            // 
            this.Mnu_Print.Text = "Print";
            this.Mnu_Print.Click += new System.EventHandler(this.Mnu_Print_Click);
            // 
            // Mnu_Close
            // 
            this.Mnu_Close.Text = "Close";
            this.Mnu_Close.Click += new System.EventHandler(this.Mnu_Close_Click);
            // 
            // text_txt
            // 
            this.text_txt.Location = new System.Drawing.Point(3, 3);
            this.text_txt.Multiline = true;
            this.text_txt.ReadOnly = true;
            this.text_txt.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.text_txt.Size = new System.Drawing.Size(234, 182);
            this.text_txt.WordWrap = false;
            // 
            // ClipboardViewText
            // 
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.text_txt);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Menu = this.mainMenu1;
            this.MinimizeBox = false;
            this.Text = "ActivePrint - Clipboard";

        }

		#endregion

		private void Mnu_Print_Click(object sender, System.EventArgs e)
		{
			// Encoding.UTF8.GetBytes adds no byte-order mark, so the bytes start directly with the
			// text; an empty box sends an empty array.
			ClassicTransport.Default.SendOneFile(
                "clipboardcontent_text.txt", 
                Encoding.UTF8.GetBytes(text_txt.Text));

            MessageBox.Show("Clipboard content successfully queued for printing in ActivePrint.", "Success", 
                MessageBoxButtons.OK, 
                MessageBoxIcon.Information,
                MessageBoxDefaultButton.Button1);
		}

		private void Mnu_Close_Click(object sender, System.EventArgs e)
		{
			Close();
		}
	}
}
