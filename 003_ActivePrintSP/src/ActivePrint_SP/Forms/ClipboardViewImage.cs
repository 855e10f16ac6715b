/*
 * Shows the bitmap passed in at its natural size, with Print and Close menu items. Print encodes
 * the picture with ImageEditor.BitmapFile.GetBPData and passes it to
 * ClassicTransport.Default.SendOneFile as "clipboardcontent_image.bmp", then confirms with a
 * message box.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ActivePrint_SP.Forms
{
    internal class ClipboardViewImage : System.Windows.Forms.Form
    {
        private System.Windows.Forms.PictureBox image_image;
        private System.Windows.Forms.MenuItem Mnu_Print;
        private System.Windows.Forms.MenuItem Mnu_Close;
        private System.Windows.Forms.MainMenu mainMenu1;

		public ClipboardViewImage(Bitmap bp)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            this.Resize += new EventHandler(ClipboardViewImage_Resize);

            // The image can only be assigned after InitializeComponent creates the picture box,
            // and the resize handler reads its size.
            this.image_image.Image = bp;
		}

		protected override void Dispose( bool disposing )
		{
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.image_image = new System.Windows.Forms.PictureBox();
            this.Mnu_Print = new System.Windows.Forms.MenuItem();
            this.Mnu_Close = new System.Windows.Forms.MenuItem();

            // mainMenu1
            this.mainMenu1.MenuItems.Add(this.Mnu_Print);
            this.mainMenu1.MenuItems.Add(this.Mnu_Close);

            // image_image
            this.image_image.Location = new System.Drawing.Point(0, 0);
            this.image_image.Size = new System.Drawing.Size(100, 100);

            // Mnu_Print
            this.Mnu_Print.Text = "Print";
            this.Mnu_Print.Click += new System.EventHandler(this.Mnu_Print_Click);

            // Mnu_Close
            this.Mnu_Close.Text = "Close";
            this.Mnu_Close.Click += new System.EventHandler(this.Mnu_Close_Click);

            // ClipboardViewImage
            this.ClientSize = new System.Drawing.Size(176, 180);
            this.Controls.Add(this.image_image);
            this.Menu = this.mainMenu1;

            this.Text = "ActivePrint - Clipboard";
        }

        /// <summary>
        /// Unlike the other forms, this sizes the window to the content: the picture box takes the
        /// image's pixel size and the client area is set to match, so the picture is neither
        /// cropped nor stretched by the box.
        /// </summary>
        private void ClipboardViewImage_Resize(object sender, EventArgs e)
        {
            this.image_image.Left = 0;
            this.image_image.Top = 0;
            this.image_image.Size = this.image_image.Image.Size;
            this.ClientSize = this.image_image.Size;
        }

        private void Mnu_Print_Click(object sender, System.EventArgs e)
        {
            //Generate byte array of bmp data
            Transports.Classic.ClassicTransport.Default.SendOneFile("clipboardcontent_image.bmp", ImageEditor.BitmapFile.GetBPData(this.image_image.Image, 24));

            // Shown only after SendOneFile returns; if encoding or sending throws, no success
            // message appears.
            MessageBox.Show("Clipboard content successfully queued for printing in ActivePrint.", "Success", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
        }

        private void Mnu_Close_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }
    }
}
