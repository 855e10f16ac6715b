/*
 * Shows a purchase page with two clickable images and a Close menu item. Each image's click passes
 * a string from the Resources class to ProcessEx.Execute. InitializeComponent loads the image
 * bitmaps from the form's resource file by key.
 */
using System;
using System.Windows.Forms;
using ActivePrint.Helpers;
using ActivePrint.Properties;

namespace ActivePrint.Forms
{
    public class PurchasePage : System.Windows.Forms.Form
    {
        private System.Windows.Forms.PictureBox paypal_img;
        private System.Windows.Forms.PictureBox handango_img;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.MenuItem Mnu_Close;
        private System.Windows.Forms.MainMenu mainMenu1;

		public PurchasePage()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

		}
        
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PurchasePage));
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.paypal_img = new System.Windows.Forms.PictureBox();
            this.handango_img = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.Mnu_Close = new System.Windows.Forms.MenuItem();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.Mnu_Close);
            // 
            // paypal_img
            // 
            this.paypal_img.Image = ((System.Drawing.Image)(resources.GetObject("paypal_img.Image")));
            this.paypal_img.Location = new System.Drawing.Point(89, 45);
            this.paypal_img.Size = new System.Drawing.Size(62, 31);
            this.paypal_img.Click += new System.EventHandler(this.paypal_img_Click);
            // 
            // handango_img
            // 
            this.handango_img.Image = ((System.Drawing.Image)(resources.GetObject("handango_img.Image")));
            this.handango_img.Location = new System.Drawing.Point(70, 108);
            this.handango_img.Size = new System.Drawing.Size(100, 36);
            this.handango_img.Click += new System.EventHandler(this.handango_img_Click);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(47, 79);
            this.label1.Size = new System.Drawing.Size(147, 18);
            this.label1.Text = "Purchase using PayPal.";
            this.label1.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(47, 147);
            this.label2.Size = new System.Drawing.Size(147, 18);
            this.label2.Text = "Purchase using Handango.";
            this.label2.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(3, 3);
            this.label3.Size = new System.Drawing.Size(234, 39);
            this.label3.Text = "You can purchase an ActivePrint license at any of the below web sites.";
            // 
            // Mnu_Close
            // 
            this.Mnu_Close.Text = "Close";
            this.Mnu_Close.Click += new System.EventHandler(this.Mnu_Close_Click);
            // 
            // PurchasePage
            // 
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.handango_img);
            this.Controls.Add(this.paypal_img);
            this.Menu = this.mainMenu1;
            this.MinimizeBox = false;
            this.Text = "Purchase ActivePrint";

        }
        #region Event Handlers
        private void paypal_img_Click(object sender, EventArgs e)
        {
            // What opens is whatever the resource string holds, so changing the target needs only
            // a resource edit.
            ProcessEx.Execute(Resources.PurchaseActivePrintPayPal); 
        }

		private void handango_img_Click(object sender, EventArgs e)
		{
			ProcessEx.Execute(Resources.PurchaseActivePrintHandango);
		}
        private void Mnu_Close_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }
        #endregion
	}
}
