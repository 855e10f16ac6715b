/*
 * Shows a fixed about screen with an image, a text label and two buttons. Each button passes a
 * site string from the Resources class to ProcessEx.Execute, and the Close menu item closes the
 * form.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using ActivePrint.Properties;
using ActivePrint.Helpers;

namespace ActivePrint.Forms
{
	internal class AboutForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button activeprintnet_btn;
		private System.Windows.Forms.Button pws_btn;
		private System.Windows.Forms.MenuItem Mnu_Close;
		private System.Windows.Forms.MainMenu mainMenu1;

		public AboutForm()
		{
			InitializeComponent();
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AboutForm));
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.activeprintnet_btn = new System.Windows.Forms.Button();
            this.pws_btn = new System.Windows.Forms.Button();
            this.Mnu_Close = new System.Windows.Forms.MenuItem();
            this.mainMenu1.MenuItems.Add(this.Mnu_Close);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(3, 3);
            this.pictureBox1.Size = new System.Drawing.Size(48, 48);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(57, 3);
            this.label1.Size = new System.Drawing.Size(180, 78);
            this.label1.Text = "ActivePrint Mobile Client 5.0\r\n\r\nCopyright © 2003-2007 Example Vendor LLC. All Righ" +
                "ts Reserved";
            // 
            // activeprintnet_btn
            // 
            this.activeprintnet_btn.Location = new System.Drawing.Point(3, 84);
            this.activeprintnet_btn.Size = new System.Drawing.Size(234, 20);
            this.activeprintnet_btn.Text = "www.product-site.example";
            this.activeprintnet_btn.Click += new System.EventHandler(this.activeprintnet_btn_Click);
            // 
            // pws_btn
            // 
            this.pws_btn.Location = new System.Drawing.Point(3, 110);
            this.pws_btn.Size = new System.Drawing.Size(234, 20);
            this.pws_btn.Text = "www.vendor-site.example";
            this.pws_btn.Click += new System.EventHandler(this.pws_btn_Click);
            // 
            // Mnu_Close
            // 
            this.Mnu_Close.Text = "Close";
            this.Mnu_Close.Click += new System.EventHandler(this.Mnu_Close_Click);
            // 
            // AboutForm
            // 
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.pws_btn);
            this.Controls.Add(this.activeprintnet_btn);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.pictureBox1);
            this.Menu = this.mainMenu1;
            this.MinimizeBox = false;
            this.Text = "About ActivePrint Mobile Client";

        }

		#endregion

		/// <summary>
		/// The target comes from the ActivePrintSite resource, not from the button text, so
		/// changing one does not change the other.
		/// </summary>
		private void activeprintnet_btn_Click(object sender, System.EventArgs e)
		{
			ProcessEx.Execute(Resources.ActivePrintSite);
		}

		private void pws_btn_Click(object sender, System.EventArgs e)
		{
			ProcessEx.Execute(Resources.PocketWatchSite);
		}

		private void Mnu_Close_Click(object sender, System.EventArgs e)
		{
			Close();
		}
	}
}
