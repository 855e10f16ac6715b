/*
 * Shows a trial reminder whose text depends on the licence: an expired trial is told to purchase,
 * and an active one is given its days left. ShowTrialMessage reads the licence first and returns
 * without showing anything for a non-trial. ShowThreadedTrialMessage runs the same check on a new
 * thread. The Purchase button closes this notice before opening the purchase form.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using ActivePrintSystem.ActivePrintCore;
using ActivePrintSystem.Helpers;
using ActivePrintSystem.Internals;
using ActivePrintSystem.Licensing;

namespace ActivePrintSystem.Forms
{
    /// <summary>
    /// Reminds a trial user of the days left (or that the trial has expired) and leads to
    /// purchasing. Nothing is shown for a licence that is not a trial.
    /// </summary>
    internal class TrialNoticeForm : Form
    {
        private Label notice_lbl;
        private Button purchase_btn;
        private Button ok_btn;

        #region Static Methods

        /// <summary>
        /// Shows the notice for a trial licence. With print_notice, the trial notice document
        /// (PrintJobClass.TrialPrintJob) is also printed, once per installation. Never throws:
        /// Shut Down calls this right before Application.Exit.
        /// </summary>
        public static void ShowTrialMessage(bool print_notice)
        {
            try
            {
                LicenseClass license = LicenseClass.Default;
                if (!license.IsTrialVersion)
                    return;

                // The flag is set only after PrintMe returns. If printing throws, the catch below
                // logs it and the flag stays false, so the next call with print_notice tries to
                // print again.
                if (print_notice && !Settings.Default.TrialMessageHasBeenPrinted)
                {
                    PrintQueueClass.PrintJobClass.TrialPrintJob.PrintMe();
                    Settings.Default.TrialMessageHasBeenPrinted = true;
                }

                using (TrialNoticeForm form = new TrialNoticeForm(license))
                {
                    SingleFormLauncher.LaunchSingleForm(form);
                }
            }
            catch (Exception ex)
            {
                LoggingClass.ShowError(ex);
            }
        }

        /// <summary>
        /// For callers on a transport or timer thread: the notice gets its own STA thread.
        /// </summary>
        public static void ShowThreadedTrialMessage()
        {
            try
            {
                // The thread passes false, so this path never prints the notice document. The STA
                // apartment is set because Windows Forms windows need a single-threaded apartment.
                Thread t = new Thread(delegate() { ShowTrialMessage(false); });
                t.SetApartmentState(ApartmentState.STA);
                t.Start();
            }
            catch (Exception ex)
            {
                LoggingClass.ShowError(ex);
            }
        }

        #endregion

        private TrialNoticeForm(LicenseClass license)
        {
            this.InitializeComponent();
            // IsExpired is checked before DaysLeft, so an expired trial never shows a day count,
            // whatever DaysLeft would return.
            if (license.IsExpired)
                notice_lbl.Text = "Your free ActivePrint Trial Period has expired. Purchase ActivePrint to continue printing from your mobile device.";
            else
                notice_lbl.Text = string.Format("You are using the free ActivePrint Trial. {0} day(s) of your Trial Period are left.", license.DaysLeft);
        }

        private void purchase_btn_Click(object sender, EventArgs e)
        {
            // The notice is closed before the purchase form is launched, so the two forms are not
            // left open together.
            this.Close();
            PurchaseActivePrint.LaunchForm();
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.notice_lbl = new System.Windows.Forms.Label();
            this.purchase_btn = new System.Windows.Forms.Button();
            this.ok_btn = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // notice_lbl
            // 
            this.notice_lbl.Location = new System.Drawing.Point(12, 9);
            this.notice_lbl.Name = "notice_lbl";
            this.notice_lbl.Size = new System.Drawing.Size(400, 45);
            this.notice_lbl.TabIndex = 0;
            // 
            // purchase_btn
            // 
            this.purchase_btn.Location = new System.Drawing.Point(226, 60);
            this.purchase_btn.Name = "purchase_btn";
            this.purchase_btn.Size = new System.Drawing.Size(105, 23);
            this.purchase_btn.TabIndex = 1;
            this.purchase_btn.Text = "Purchase...";
            this.purchase_btn.UseVisualStyleBackColor = true;
            this.purchase_btn.Click += new System.EventHandler(this.purchase_btn_Click);
            // 
            // ok_btn
            // 
            this.ok_btn.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.ok_btn.Location = new System.Drawing.Point(337, 60);
            this.ok_btn.Name = "ok_btn";
            this.ok_btn.Size = new System.Drawing.Size(75, 23);
            this.ok_btn.TabIndex = 2;
            this.ok_btn.Text = "OK";
            this.ok_btn.UseVisualStyleBackColor = true;
            // 
            // TrialNoticeForm
            // 
            this.AcceptButton = this.ok_btn;
            this.ClientSize = new System.Drawing.Size(424, 95);
            this.Controls.Add(this.ok_btn);
            this.Controls.Add(this.purchase_btn);
            this.Controls.Add(this.notice_lbl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = Properties.Resources.notifyicon;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TrialNoticeForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ActivePrint Trial";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
