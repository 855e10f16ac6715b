/*
 * Shows the hardware key and, on Activate, calls LicenseClass.Default.Activate. A true result
 * confirms and closes the form. A false result warns and leaves the form open, so the user can
 * retry with the same key.
 */
using System;
using System.Windows.Forms;
using ActivePrintSystem.Helpers;
using ActivePrintSystem.Licensing;

namespace ActivePrintSystem.Forms
{
    /// <summary>
    /// Activates the installed licence online (LicenseClass.Activate against ActivationURL) on
    /// the user's request.
    /// </summary>
    internal class ManualActivation : Form
    {
        private Label info_lbl;
        private TextBox hardwarekey_txt;
        private Button activate_btn;
        private Button close_btn;

        public static void LaunchForm()
        {
            SingleFormLauncher.LaunchSingleForm(new ManualActivation());
        }

        public ManualActivation()
        {
            this.InitializeComponent();
            // The key is only displayed, read-only so it cannot be edited. Activate reads the
            // licence, not this text box.
            this.hardwarekey_txt.Text = LicenseClass.Default.HardwareKey;
        }

        private void activate_btn_Click(object sender, EventArgs e)
        {
            // Activate logs its own errors and answers false when no server accepts the key.
            if (LicenseClass.Default.Activate())
            {
                MessageBox.Show("Your ActivePrint license has been activated.", "ActivePrint Activation",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                this.Close();
            }
            else
            {
                MessageBox.Show("Your ActivePrint license could not be activated. Please check your Internet connection and try again.",
                    "ActivePrint Activation", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Activate is the AcceptButton, so Enter starts an activation attempt. close_btn is the
        /// CancelButton with DialogResult.Cancel, so Escape also ends the form without activating.
        /// </summary>
        private void InitializeComponent()
        {
            this.info_lbl = new System.Windows.Forms.Label();
            this.hardwarekey_txt = new System.Windows.Forms.TextBox();
            this.activate_btn = new System.Windows.Forms.Button();
            this.close_btn = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // info_lbl
            // 
            this.info_lbl.Location = new System.Drawing.Point(12, 9);
            this.info_lbl.Name = "info_lbl";
            this.info_lbl.Size = new System.Drawing.Size(400, 33);
            this.info_lbl.TabIndex = 0;
            this.info_lbl.Text = "Your ActivePrint license needs to be activated. Click Activate to activate it online. Your hardware key:";
            // 
            // hardwarekey_txt
            // 
            this.hardwarekey_txt.Location = new System.Drawing.Point(15, 45);
            this.hardwarekey_txt.Name = "hardwarekey_txt";
            this.hardwarekey_txt.ReadOnly = true;
            this.hardwarekey_txt.Size = new System.Drawing.Size(397, 20);
            this.hardwarekey_txt.TabIndex = 1;
            // 
            // activate_btn
            // 
            this.activate_btn.Location = new System.Drawing.Point(256, 75);
            this.activate_btn.Name = "activate_btn";
            this.activate_btn.Size = new System.Drawing.Size(75, 23);
            this.activate_btn.TabIndex = 2;
            this.activate_btn.Text = "Activate";
            this.activate_btn.UseVisualStyleBackColor = true;
            this.activate_btn.Click += new System.EventHandler(this.activate_btn_Click);
            // 
            // close_btn
            // 
            this.close_btn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.close_btn.Location = new System.Drawing.Point(337, 75);
            this.close_btn.Name = "close_btn";
            this.close_btn.Size = new System.Drawing.Size(75, 23);
            this.close_btn.TabIndex = 3;
            this.close_btn.Text = "Close";
            this.close_btn.UseVisualStyleBackColor = true;
            // 
            // ManualActivation
            // 
            this.AcceptButton = this.activate_btn;
            this.CancelButton = this.close_btn;
            this.ClientSize = new System.Drawing.Size(424, 110);
            this.Controls.Add(this.close_btn);
            this.Controls.Add(this.activate_btn);
            this.Controls.Add(this.hardwarekey_txt);
            this.Controls.Add(this.info_lbl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = Properties.Resources.notifyicon;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ManualActivation";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ActivePrint - Product Activation";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
