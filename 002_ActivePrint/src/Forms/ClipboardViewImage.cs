/*
 * Shows a bitmap and can queue it for printing. Print passes the image with 24 to
 * ImageEditor.BitmapFile.GetBPData and sends the result to ClassicTransport.Default.SendOneFile
 * under the fixed name clipboardcontent_image.bmp, then confirms in a message box. Close ends the
 * form.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.ComponentModel;
using System.Windows.Forms;

using ActivePrint.Transports.Classic;

namespace ActivePrint.Forms
{
	internal class ClipboardViewImage : System.Windows.Forms.Form
	{
		private System.Windows.Forms.PictureBox image_image;
		private System.Windows.Forms.MenuItem Mnu_Print;
		private System.Windows.Forms.MenuItem Mnu_Close;
		private System.Windows.Forms.MainMenu mainMenu1;

		public ClipboardViewImage(Bitmap bp)
		{
			InitializeComponent();
			this.Resize += new EventHandler(ClipboardViewImage_Resize);
			image_image.Image = bp;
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
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.Mnu_Print = new System.Windows.Forms.MenuItem();
            this.image_image = new System.Windows.Forms.PictureBox();
            this.Mnu_Close = new System.Windows.Forms.MenuItem();
            this.mainMenu1.MenuItems.Add(this.Mnu_Print);
            this.mainMenu1.MenuItems.Add(this.Mnu_Close);
            // 
            // Mnu_Print
            // 
            this.Mnu_Print.Text = "Print";
            this.Mnu_Print.Click += new System.EventHandler(this.Mnu_Print_Click);
            // 
            // image_image
            // 
            this.image_image.Location = new System.Drawing.Point(3, 3);
            this.image_image.Size = new System.Drawing.Size(234, 182);
            // 
            // Mnu_Close
            // 
            this.Mnu_Close.Text = "Close";
            this.Mnu_Close.Click += new System.EventHandler(this.Mnu_Close_Click);
            // 
            // ClipboardViewImage
            // 
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.image_image);
            this.Menu = this.mainMenu1;
            this.MinimizeBox = false;
            this.Text = "ActivePrint - Clipboard";
            this.Load += new System.EventHandler(this.ClipboardViewImage_Load);

        }

		#endregion

		private void Mnu_Print_Click(object sender, System.EventArgs e)
		{
			ClassicTransport.Default.SendOneFile(
                "clipboardcontent_image.bmp", 
                ImageEditor.BitmapFile.GetBPData(image_image.Image, 24));

            // Shown only once SendOneFile returns; if it or GetBPData throws, no confirmation
            // appears.
            MessageBox.Show("Clipboard content successfully queued for printing in ActivePrint.", "Success", 
                MessageBoxButtons.OK, 
                MessageBoxIcon.Information,
                MessageBoxDefaultButton.Button1);
		}

		private void ClipboardViewImage_Load(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// The form fits itself to the image rather than scaling it: the picture box takes the
		/// image's own size and the client area is set to match. A null image throws here.
		/// </summary>
		private void ClipboardViewImage_Resize(object sender, EventArgs e)
		{
			image_image.Left = 0;
			image_image.Top = 0;
			image_image.Size = image_image.Image.Size;
			ClientSize = image_image.Size;
		}

		private void Mnu_Close_Click(object sender, System.EventArgs e)
		{
			Close();
		}
	}
}
