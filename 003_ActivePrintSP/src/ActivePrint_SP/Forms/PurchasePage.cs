/*
 * Shows how to buy a license, with two numbered purchase options, each with an image. Pressing 1
 * or 2 opens the matching address kept in the resources, and the Close menu item dismisses the
 * form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ActivePrint_SP.Forms
{
    class PurchasePage : System.Windows.Forms.Form
    {
        private Label label1;
        private Label label2;
        private Label label3;
        private PictureBox handango_img;
        private PictureBox paypal_img;
        private MenuItem Mnu_Close;
        private MainMenu mainMenu1;

        #region Public Methods

        public PurchasePage()
        {
            this.InitializeComponent();

            this.Resize += new EventHandler(PurchasePage_Resize);
        }

        /// <summary>
        /// Stretches every control to the client width less 3 pixels on each side and centers the
        /// images in their wider boxes; a 176-pixel client gives 170-pixel controls, the designer
        /// width.
        /// </summary>
        private void PurchasePage_Resize(object sender, EventArgs e)
        {
            this.handango_img.SizeMode = PictureBoxSizeMode.CenterImage;
            this.handango_img.Left = 3;
            this.handango_img.Width = this.ClientSize.Width - 6;

            this.paypal_img.SizeMode = PictureBoxSizeMode.CenterImage;
            this.paypal_img.Left = 3;
            this.paypal_img.Width = this.ClientSize.Width - 6;

            this.label1.Left = 3;
            this.label1.Width = this.ClientSize.Width - 6;

            this.label2.Left = 3;
            this.label2.Width = this.ClientSize.Width - 6;

            this.label3.Left = 3;
            this.label3.Width = this.ClientSize.Width - 6;
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }
        #endregion

        #region Form Designer Generated Code
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PurchasePage));
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.Mnu_Close = new System.Windows.Forms.MenuItem();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.handango_img = new System.Windows.Forms.PictureBox();
            this.paypal_img = new System.Windows.Forms.PictureBox();
            this.mainMenu1.MenuItems.Add(this.Mnu_Close);
            // 
            // Mnu_Close
            // 
            this.Mnu_Close.Text = "Close";
            this.Mnu_Close.Click += new System.EventHandler(this.Mnu_Close_Click);
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Segoe Condensed", 9F, System.Drawing.FontStyle.Regular);
            this.label1.Location = new System.Drawing.Point(3, 0);
            this.label1.Size = new System.Drawing.Size(170, 53);
            this.label1.Text = "You can purchase an ActivePrint license at any of the below web sites.";
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Segoe Condensed", 9F, System.Drawing.FontStyle.Regular);
            this.label2.Location = new System.Drawing.Point(1, 150);
            this.label2.Size = new System.Drawing.Size(170, 18);
            this.label2.Text = "2. Purchase using Handango.";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Segoe Condensed", 9F, System.Drawing.FontStyle.Regular);
            this.label3.Location = new System.Drawing.Point(3, 90);
            this.label3.Size = new System.Drawing.Size(170, 18);
            this.label3.Text = "1. Purchase using PayPal.";
            this.label3.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // handango_img
            // 
            this.handango_img.Image = ((System.Drawing.Image)(resources.GetObject("handango_img.Image")));
            this.handango_img.Location = new System.Drawing.Point(36, 111);
            this.handango_img.Size = new System.Drawing.Size(100, 36);
            // 
            // paypal_img
            // 
            this.paypal_img.Image = ((System.Drawing.Image)(resources.GetObject("paypal_img.Image")));
            this.paypal_img.Location = new System.Drawing.Point(57, 56);
            this.paypal_img.Size = new System.Drawing.Size(62, 31);
            // 
            // PurchasePage
            // 
            this.ClientSize = new System.Drawing.Size(176, 180);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.paypal_img);
            this.Controls.Add(this.handango_img);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Menu = this.mainMenu1;
            this.Text = "Purchase ActivePrint";
            this.KeyDown += new KeyEventHandler(PurchasePage_KeyDown);

        }
        #endregion

        #region Private/Internal Methods

        private void PurchasePage_KeyDown(object sender, KeyEventArgs e)
        {

            // Keys follow the on-screen numbering: 1 is the option shown in label3 and 2 the one
            // in label2, each launched through ProcessEx.Execute; other keys do nothing.
            if (e.KeyCode == Keys.D1)
            {
                Helpers.ProcessEx.Execute(
                    Properties.Resources.PurchaseActivePrintPayPal);
            }
            else if (e.KeyCode == Keys.D2)
            {
                Helpers.ProcessEx.Execute(
                    Properties.Resources.PurchaseActivePrintHandango);
            }

        }

        private void Mnu_Close_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        #endregion
    }
}
