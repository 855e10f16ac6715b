/*
 * Describes the installed licence in one label and offers two actions. The purchase button opens
 * the purchase site address from the resources through WebLauncher. The key button shows the
 * licence's own key-entry dialog and then redraws the label, so a newly entered key shows at once.
 * DrawLicense runs once at construction and again after each key entry.
 */
using System;
using System.Windows.Forms;
using ActivePrintSystem.Helpers;
using ActivePrintSystem.Licensing;

namespace ActivePrintSystem.Forms
{
    /// <summary>
    /// Shows the licence in use and leads to buying or upgrading (the x5 site) or to entering a
    /// registration key.
    /// </summary>
    internal class PurchaseActivePrint : Form
    {
        private Label license_lbl;
        private Button purchase_btn;
        private Button enterkey_btn;
        private Button close_btn;

        public static void LaunchForm()
        {
            SingleFormLauncher.LaunchSingleForm(new PurchaseActivePrint());
        }

        public PurchaseActivePrint()
        {
            this.InitializeComponent();
            DrawLicense();
        }

        /// <summary>
        /// A trial shows its days left and any other licence its LicenseType. If reading the
        /// licence throws, the error is shown and the label falls back to the not-installed text.
        /// </summary>
        private void DrawLicense()
        {
            try
            {
                LicenseClass license = LicenseClass.Default;
                if (license.IsTrialVersion)
                    license_lbl.Text = string.Format("You are using the ActivePrint Trial. Days left: {0}.", license.DaysLeft);
                else
                    license_lbl.Text = string.Format("You are using ActivePrint {0}.", license.LicenseType);
            }
            catch (Exception ex)
            {
                // Without the licence library no licence can be read.
                LoggingClass.ShowError(ex);
                license_lbl.Text = "No ActivePrint license is installed on this system.";
            }
        }

        private void purchase_btn_Click(object sender, EventArgs e)
        {
            WebLauncher.LaunchWebAddress(Properties.Resources.ActivePrintx5ServiceSite);
        }

        private void enterkey_btn_Click(object sender, EventArgs e)
        {
            try
            {
                LicenseClass.Default.ShowEnterKeyDialog();
            }
            catch (Exception ex)
            {
                LoggingClass.ShowError(ex);
            }
            // Runs even when the key dialog threw, so the label reflects whatever licence is
            // installed afterwards.
            DrawLicense();
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.license_lbl = new System.Windows.Forms.Label();
            this.purchase_btn = new System.Windows.Forms.Button();
            this.enterkey_btn = new System.Windows.Forms.Button();
            this.close_btn = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // license_lbl
            // 
            this.license_lbl.Location = new System.Drawing.Point(12, 9);
            this.license_lbl.Name = "license_lbl";
            this.license_lbl.Size = new System.Drawing.Size(400, 40);
            this.license_lbl.TabIndex = 0;
            // 
            // purchase_btn
            // 
            this.purchase_btn.Location = new System.Drawing.Point(12, 55);
            this.purchase_btn.Name = "purchase_btn";
            this.purchase_btn.Size = new System.Drawing.Size(130, 40);
            this.purchase_btn.TabIndex = 1;
            this.purchase_btn.Text = "Purchase/Upgrade ActivePrint Online";
            this.purchase_btn.UseVisualStyleBackColor = true;
            this.purchase_btn.Click += new System.EventHandler(this.purchase_btn_Click);
            // 
            // enterkey_btn
            // 
            this.enterkey_btn.Location = new System.Drawing.Point(148, 55);
            this.enterkey_btn.Name = "enterkey_btn";
            this.enterkey_btn.Size = new System.Drawing.Size(130, 40);
            this.enterkey_btn.TabIndex = 2;
            this.enterkey_btn.Text = "Enter Registration Key...";
            this.enterkey_btn.UseVisualStyleBackColor = true;
            this.enterkey_btn.Click += new System.EventHandler(this.enterkey_btn_Click);
            // 
            // close_btn
            // 
            this.close_btn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.close_btn.Location = new System.Drawing.Point(337, 72);
            this.close_btn.Name = "close_btn";
            this.close_btn.Size = new System.Drawing.Size(75, 23);
            this.close_btn.TabIndex = 3;
            this.close_btn.Text = "Close";
            this.close_btn.UseVisualStyleBackColor = true;
            // 
            // PurchaseActivePrint
            // 
            this.CancelButton = this.close_btn;
            this.ClientSize = new System.Drawing.Size(424, 107);
            this.Controls.Add(this.close_btn);
            this.Controls.Add(this.enterkey_btn);
            this.Controls.Add(this.purchase_btn);
            this.Controls.Add(this.license_lbl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = Properties.Resources.notifyicon;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PurchaseActivePrint";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ActivePrint - Purchase/Upgrade";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
