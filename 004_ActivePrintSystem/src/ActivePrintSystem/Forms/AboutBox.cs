/*
 * Shows the application's product name, version and company, a blank line, then the licence's
 * registered name, all joined into one label by MultiLineString.Convert. LaunchForm passes a new
 * instance to SingleFormLauncher.
 */
using System;
using System.Windows.Forms;
using ActivePrintSystem.Helpers;
using ActivePrintSystem.Licensing;

namespace ActivePrintSystem.Forms
{
    /// <summary>
    /// Product name, version, company and the registered name of the licence.
    /// </summary>
    internal class AboutBox : Form
    {
        private Label about_lbl;
        private Button ok_btn;

        public static void LaunchForm()
        {
            SingleFormLauncher.LaunchSingleForm(new AboutBox());
        }

        public AboutBox()
        {
            this.InitializeComponent();
            // The registered name is empty when no licence is installed.
            this.about_lbl.Text = MultiLineString.Convert(new string[] { Application.ProductName,
                "Version " + Application.ProductVersion, Application.CompanyName, string.Empty,
                "Registered to: " + LicenseClass.Default.RegistrationName });
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// The OK button has no Click handler: clicking it, or pressing Enter since it is the
        /// AcceptButton, only gives the form the result DialogResult.OK.
        /// </summary>
        private void InitializeComponent()
        {
            this.about_lbl = new System.Windows.Forms.Label();
            this.ok_btn = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // about_lbl
            // 
            this.about_lbl.Location = new System.Drawing.Point(12, 9);
            this.about_lbl.Name = "about_lbl";
            this.about_lbl.Size = new System.Drawing.Size(320, 90);
            this.about_lbl.TabIndex = 0;
            // 
            // ok_btn
            // 
            this.ok_btn.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.ok_btn.Location = new System.Drawing.Point(257, 105);
            this.ok_btn.Name = "ok_btn";
            this.ok_btn.Size = new System.Drawing.Size(75, 23);
            this.ok_btn.TabIndex = 1;
            this.ok_btn.Text = "OK";
            this.ok_btn.UseVisualStyleBackColor = true;
            // 
            // AboutBox
            // 
            this.AcceptButton = this.ok_btn;
            this.ClientSize = new System.Drawing.Size(344, 140);
            this.Controls.Add(this.ok_btn);
            this.Controls.Add(this.about_lbl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = Properties.Resources.notifyicon;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutBox";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "About ActivePrint System";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
