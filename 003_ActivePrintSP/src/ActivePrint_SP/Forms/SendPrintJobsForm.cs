/*
 * Offers four numbered ways to send print jobs and runs the one whose digit key is pressed. Keys 2
 * and 4 send the whole queue saved in the settings. After a Success result and the user's consent,
 * they save an empty queue over it and close the form. Key 3 sends one file the user picks, and
 * key 1 opens a ClassicMessage dialog. Each branch catches its own exceptions and shows them
 * through ErrorHandler.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ActivePrint_SP.Forms
{
    public class SendPrintJobsForm : System.Windows.Forms.Form
    {
        private PictureBox wireless_onefile_ico;
        private PictureBox tgmethod_ico;
        private PictureBox wireless_ico;
        private PictureBox activesync_ico;
        private Label label1;
        private MenuItem Mnu_Close;
        private Label activesync_txt;
        private Label wireless_txt;
        private Label label2;
        private Label label3;
        private MainMenu mainMenu1;

        #region Public Methods

        public SendPrintJobsForm()
        {
            this.InitializeComponent();

            this.Resize += new EventHandler(SendPrintJobsForm_Resize);
        }

        /// <summary>
        /// Widths come from the form's Width, not its client width: label1 keeps 3 pixels on each
        /// side, and activesync_txt runs from its left edge to 3 pixels short of the right. At
        /// width 176 that gives 170 and 176 - 41 - 3 = 132, the designer sizes. The other three
        /// text labels share that left edge, so they copy its width.
        /// </summary>
        private void SendPrintJobsForm_Resize(object sender, EventArgs e)
        {
            this.label1.Width = this.Width - 6;
            this.activesync_txt.Width = this.Width - activesync_txt.Left - 3;
            this.wireless_txt.Width = this.activesync_txt.Width;
            this.label2.Width = this.activesync_txt.Width;
            this.label3.Width = this.activesync_txt.Width;
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }
        #endregion

        #region Windows Mobile Form Designer Generated Code
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SendPrintJobsForm));
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.Mnu_Close = new System.Windows.Forms.MenuItem();
            this.wireless_onefile_ico = new System.Windows.Forms.PictureBox();
            this.tgmethod_ico = new System.Windows.Forms.PictureBox();
            this.wireless_ico = new System.Windows.Forms.PictureBox();
            this.activesync_ico = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.activesync_txt = new System.Windows.Forms.Label();
            this.wireless_txt = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.mainMenu1.MenuItems.Add(this.Mnu_Close);
            // 
            // Mnu_Close
            // 
            this.Mnu_Close.Text = "Close";
            this.Mnu_Close.Click += new System.EventHandler(this.Mnu_Close_Click);
            // 
            // wireless_onefile_ico
            // 
            this.wireless_onefile_ico.Image = ((System.Drawing.Image)(resources.GetObject("wireless_onefile_ico.Image")));
            this.wireless_onefile_ico.Location = new System.Drawing.Point(3, 108);
            this.wireless_onefile_ico.Size = new System.Drawing.Size(32, 32);
            // 
            // tgmethod_ico
            // 
            this.tgmethod_ico.Image = ((System.Drawing.Image)(resources.GetObject("tgmethod_ico.Image")));
            this.tgmethod_ico.Location = new System.Drawing.Point(3, 144);
            this.tgmethod_ico.Size = new System.Drawing.Size(32, 32);
            // 
            // wireless_ico
            // 
            this.wireless_ico.Image = ((System.Drawing.Image)(resources.GetObject("wireless_ico.Image")));
            this.wireless_ico.Location = new System.Drawing.Point(3, 72);
            this.wireless_ico.Size = new System.Drawing.Size(32, 32);
            // 
            // activesync_ico
            // 
            this.activesync_ico.Image = ((System.Drawing.Image)(resources.GetObject("activesync_ico.Image")));
            this.activesync_ico.Location = new System.Drawing.Point(3, 36);
            this.activesync_ico.Size = new System.Drawing.Size(32, 32);
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Segoe Condensed", 9F, System.Drawing.FontStyle.Regular);
            this.label1.Location = new System.Drawing.Point(3, 0);
            this.label1.Size = new System.Drawing.Size(170, 33);
            this.label1.Text = "How do you want to send your print jobs?";
            // 
            // activesync_txt
            // 
            this.activesync_txt.Font = new System.Drawing.Font("Segoe Condensed", 8F, System.Drawing.FontStyle.Regular);
            this.activesync_txt.Location = new System.Drawing.Point(41, 36);
            this.activesync_txt.Size = new System.Drawing.Size(132, 32);
            this.activesync_txt.Text = "1. Through ActiveSync/Mobile Device Center.";
            // 
            // wireless_txt
            // 
            this.wireless_txt.Font = new System.Drawing.Font("Segoe Condensed", 8F, System.Drawing.FontStyle.Regular);
            this.wireless_txt.Location = new System.Drawing.Point(41, 72);
            this.wireless_txt.Size = new System.Drawing.Size(132, 32);
            this.wireless_txt.Text = "2. Over a LAN or Wireless LAN.";
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Segoe Condensed", 8F, System.Drawing.FontStyle.Regular);
            this.label2.Location = new System.Drawing.Point(41, 108);
            this.label2.Size = new System.Drawing.Size(132, 32);
            this.label2.Text = "3. Over a LAN or Wireless LAN (one file only).";
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Segoe Condensed", 8F, System.Drawing.FontStyle.Regular);
            this.label3.Location = new System.Drawing.Point(41, 144);
            this.label3.Size = new System.Drawing.Size(132, 32);
            this.label3.Text = "4. Export to an SD/CF Card. ActivePrint Pro Required.";
            // 
            // SendPrintJobsForm
            // 
            this.ClientSize = new System.Drawing.Size(176, 180);
            this.Controls.Add(this.activesync_ico);
            this.Controls.Add(this.wireless_ico);
            this.Controls.Add(this.tgmethod_ico);
            this.Controls.Add(this.wireless_onefile_ico);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.activesync_txt);
            this.Controls.Add(this.wireless_txt);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label3);
            this.Menu = this.mainMenu1;
            this.Text = "ActivePrint - Send Print Jobs";
            this.KeyDown += new KeyEventHandler(SendPrintJobsForm_KeyDown);

        }
        #endregion

        #region Private/Internal Methods
        private void Mnu_Close_Click(object sender, EventArgs e)
        {
            this.Close();

        }

        private void SendPrintJobsForm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.D1)
            {
                try
                {
                    // Option 1 only shows this dialog and disposes it once it closes; nothing is
                    // sent from here.
                    ClassicMessage cMsg = new ClassicMessage();
                    cMsg.ShowDialog();
                    cMsg.Dispose();
                }
                catch (Exception ex) { Helpers.ErrorHandler.ShowError(ex); }
            }
            else if (e.KeyCode == Keys.D2)
            {
                try
                {
                    // Success is the only result that leads to the offer to clear the queue. Any
                    // other value leaves the queue unchanged.
                    if (Transports.Network.NetworkTransport.Default.SendMultipleFiles(Internals.Settings.Default.PrintQueueClass) == Transports.TransportResult.Success)
                    {
                       if  (MessageBox.Show("Would you like to empty the print queue on this device?", "Empty Print Queue?",
                            MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                        {
                            // The queue is cleared by saving a new, empty PrintQueueClass in place
                            // of the one just sent, and then the form closes.
                            Internals.Settings.Default.SaveQueueClass(new ActivePrintCore.PrintQueueClass());
                            this.Close();
                        }

                    }
                }
                catch (Exception ex) { Helpers.ErrorHandler.ShowError(ex); }
            }
            else if (e.KeyCode == Keys.D3)
            {
                try
                {
                    // Option 3 sends one chosen file; the dialog filter comes from
                    // FileTypes.OFDString, and cancelling the dialog sends nothing.
                    InTheHand.WindowsMobile.Forms.OpenFileDialog dialog = new InTheHand.WindowsMobile.Forms.OpenFileDialog();

                    dialog.Filter = Helpers.FileTypes.OFDString;

                    if (dialog.ShowDialog() == DialogResult.OK)
                    {
                        // Only the bare file name, without its folder, is sent along with the
                        // file's full contents; the send result is not checked and the queue is
                        // left unchanged.
                        Transports.Network.NetworkTransport.Default.SendOneFile(
                        System.IO.Path.GetFileName(dialog.FileName), Helpers.FileEx.ReadAllBytes(dialog.FileName));
                    }
                }
                catch (Exception ex) { Helpers.ErrorHandler.ShowError(ex); }
            }
            else if (e.KeyCode == Keys.D4)
            {
                try
                {

                    // When the ToGo transport reports that it is not installed, an error box is
                    // shown and the method returns before anything is sent.
                    if (Transports.APToGo.APToGoTransport.Default.APToGoInstalled == false)
                    {
                        MessageBox.Show("ActivePrint ToGo does not appear to be installed on this mobile device. If you have ActivePrint Professional, and have not yet received the ActivePrint ToGo addon, please contact SyroRio.",
                            "ActivePrint ToGo Not Installed", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);

                        return;
                    }

                    // This follows the same rule as option 2: the queue is cleared only after a
                    // Success result and the user's confirmation.
                    if (Transports.APToGo.APToGoTransport.Default.SendMultipleFiles(Internals.Settings.Default.PrintQueueClass) == Transports.TransportResult.Success)
                    {
                        if (MessageBox.Show("Would you like to empty the print queue on this device?", "Empty Print Queue?",
                            MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                        {
                            Internals.Settings.Default.SaveQueueClass(new ActivePrintCore.PrintQueueClass());
                            this.Close();
                        }

                    }


                }
                catch (Exception ex) { Helpers.ErrorHandler.ShowError(ex); }
            }

        }
        #endregion
    }
}
