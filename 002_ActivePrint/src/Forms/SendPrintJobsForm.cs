/*
 * Offers four ways to move queued print jobs off the device, each shown as an icon and a link
 * label that share one click handler. The constructor builds the controls, sets the link styling
 * and the file filter, and hooks Resize so the labels stretch to the form's width. The handlers
 * either show a dialog or hand work to a transport singleton (network or card export). After a
 * successful whole-queue send, the user is asked whether to replace the stored queue with an empty
 * one and close the form. Every handler passes exceptions to ErrorHandler, which reports and logs
 * them.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using ActivePrint.Transports.Classic;
using ActivePrint.Transports.Network;
using ActivePrint.Transports.APToGo;
using ActivePrint.Internals;
using ActivePrint.Helpers;
using ActivePrint.Transports;
using System.IO;
using OpenNETCF.Windows.Forms;

namespace ActivePrint.Forms
{
    internal class SendPrintJobsForm : Form
    {
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.PictureBox activesync_ico;
        private System.Windows.Forms.PictureBox wireless_ico;
        private System.Windows.Forms.PictureBox tgmethod_ico;
        private OpenNETCF.Windows.Forms.LinkLabel activesync_txt;
        private OpenNETCF.Windows.Forms.LinkLabel wireless_txt;
        private OpenNETCF.Windows.Forms.LinkLabel tgmethod_txt;
        private OpenNETCF.Windows.Forms.LinkLabel wireless_onefile_txt;
        private System.Windows.Forms.PictureBox wireless_onefile_ico;
        /// <summary>
        /// File picker for the one-file network route; its filter is set in the constructor, not in
        /// InitializeComponent.
        /// </summary>
        private System.Windows.Forms.OpenFileDialog ofd;
        private System.Windows.Forms.MenuItem Mnu_Close;

        public SendPrintJobsForm()
            : base()
        {
            // Must run first: the link labels and the file dialog are created here, and the lines
            // after it dereference them.
            InitializeComponent();
            this.activesync_txt.LinkBehavior = OpenNETCF.Windows.Forms.LinkBehavior.NeverUnderline;
            this.wireless_txt.LinkBehavior = OpenNETCF.Windows.Forms.LinkBehavior.NeverUnderline;
            this.wireless_onefile_txt.LinkBehavior = OpenNETCF.Windows.Forms.LinkBehavior.NeverUnderline;
            this.tgmethod_txt.LinkBehavior = OpenNETCF.Windows.Forms.LinkBehavior.NeverUnderline;
            this.ofd.Filter = ActivePrint.Helpers.FileTypes.OFDString;
            // Until the form first resizes, the designer's fixed widths apply (156 for each link
            // label).
            this.Resize += new EventHandler(SendPrintJobsForm_Resize);
        }

        /// <summary>
        /// Stretches each text to the right edge with a 3-pixel margin; the other links copy that
        /// width because all four share Left = 61. On a 240-wide form the links become 240 - 61 - 3
        /// = 176 wide and the heading 234.
        /// </summary>
        private void SendPrintJobsForm_Resize(object sender, EventArgs e)
        {
            // 'Please send jobs to your device via one the following methods:'
            label1.Width = this.Width - 6;

            // 'Through ActiveSync/Mobile Device Center.'
            activesync_txt.Width = this.Width - activesync_txt.Left - 3;

            // 'Over a LAN or Wireless LAN.'
            wireless_txt.Width = activesync_txt.Width;

            // 'Over a LAN or Wireless LAN (one file only).'
            wireless_onefile_txt.Width = activesync_txt.Width;

            // 'Export to an SD/CF Card. ActivePrint Pro Required'
            tgmethod_txt.Width = activesync_txt.Width;
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SendPrintJobsForm));
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.label1 = new System.Windows.Forms.Label();
            this.activesync_ico = new System.Windows.Forms.PictureBox();
            this.wireless_ico = new System.Windows.Forms.PictureBox();
            this.tgmethod_ico = new System.Windows.Forms.PictureBox();
            this.activesync_txt = new OpenNETCF.Windows.Forms.LinkLabel();
            this.wireless_txt = new OpenNETCF.Windows.Forms.LinkLabel();
            this.tgmethod_txt = new OpenNETCF.Windows.Forms.LinkLabel();
            this.wireless_onefile_txt = new OpenNETCF.Windows.Forms.LinkLabel();
            this.wireless_onefile_ico = new System.Windows.Forms.PictureBox();
            this.ofd = new System.Windows.Forms.OpenFileDialog();
            this.Mnu_Close = new System.Windows.Forms.MenuItem();
            this.mainMenu1.MenuItems.Add(Mnu_Close);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(3, 0);
            this.label1.Size = new System.Drawing.Size(234, 32);
            this.label1.Text = "How do you want to send your print jobs?";
            // 
            // activesync_ico
            // 
            this.activesync_ico.Image = ((System.Drawing.Image)(resources.GetObject("activesync_ico.Image")));
            this.activesync_ico.Location = new System.Drawing.Point(23, 35);
            this.activesync_ico.Size = new System.Drawing.Size(32, 32);
            this.activesync_ico.Click += new System.EventHandler(this.activesync_Click);
            // 
            // wireless_ico
            // 
            this.wireless_ico.Image = ((System.Drawing.Image)(resources.GetObject("wireless_ico.Image")));
            this.wireless_ico.Location = new System.Drawing.Point(23, 73);
            this.wireless_ico.Size = new System.Drawing.Size(32, 32);
            this.wireless_ico.Click += new System.EventHandler(this.wireless_Click);
            // 
            // tgmethod_ico
            // 
            this.tgmethod_ico.Image = ((System.Drawing.Image)(resources.GetObject("tgmethod_ico.Image")));
            this.tgmethod_ico.Location = new System.Drawing.Point(23, 149);
            this.tgmethod_ico.Size = new System.Drawing.Size(32, 32);
            this.tgmethod_ico.Click += new System.EventHandler(this.tgmethod_Click);
            // 
            // activesync_txt
            // 
            this.activesync_txt.ActiveLinkColor = System.Drawing.Color.Black;
            this.activesync_txt.AutoSize = false;
            this.activesync_txt.DisabledLinkColor = System.Drawing.Color.Black;
            this.activesync_txt.LinkColor = System.Drawing.Color.Black;
            this.activesync_txt.Location = new System.Drawing.Point(61, 35);
            this.activesync_txt.Size = new System.Drawing.Size(156, 32);
            this.activesync_txt.Text = "Through ActiveSync/Mobile Device Center.";
            this.activesync_txt.VisitedLinkColor = System.Drawing.Color.Black;
            this.activesync_txt.Click += new System.EventHandler(this.activesync_Click);
            // 
            // wireless_txt
            // 
            this.wireless_txt.ActiveLinkColor = System.Drawing.Color.Black;
            this.wireless_txt.AutoSize = false;
            this.wireless_txt.DisabledLinkColor = System.Drawing.Color.Black;
            this.wireless_txt.LinkColor = System.Drawing.Color.Black;
            this.wireless_txt.Location = new System.Drawing.Point(61, 73);
            this.wireless_txt.Size = new System.Drawing.Size(156, 32);
            this.wireless_txt.Text = "Over a LAN or Wireless LAN.";
            this.wireless_txt.VisitedLinkColor = System.Drawing.Color.Black;
            this.wireless_txt.Click += new System.EventHandler(this.wireless_Click);
            // 
            // tgmethod_txt
            // 
            this.tgmethod_txt.ActiveLinkColor = System.Drawing.Color.Black;
            this.tgmethod_txt.AutoSize = false;
            this.tgmethod_txt.DisabledLinkColor = System.Drawing.Color.Black;
            this.tgmethod_txt.LinkColor = System.Drawing.Color.Black;
            this.tgmethod_txt.Location = new System.Drawing.Point(61, 149);
            this.tgmethod_txt.Size = new System.Drawing.Size(156, 32);
            this.tgmethod_txt.Text = "Export to an SD/CF Card. ActivePrint Pro Required.";
            this.tgmethod_txt.VisitedLinkColor = System.Drawing.Color.Black;
            this.tgmethod_txt.Click += new System.EventHandler(this.tgmethod_Click);
            // 
            // wireless_onefile_txt
            // 
            this.wireless_onefile_txt.ActiveLinkColor = System.Drawing.Color.Black;
            this.wireless_onefile_txt.AutoSize = false;
            this.wireless_onefile_txt.DisabledLinkColor = System.Drawing.Color.Black;
            this.wireless_onefile_txt.LinkColor = System.Drawing.Color.Black;
            this.wireless_onefile_txt.Location = new System.Drawing.Point(61, 111);
            this.wireless_onefile_txt.Size = new System.Drawing.Size(156, 32);
            this.wireless_onefile_txt.Text = "Over a LAN or Wireless LAN (one file only).";
            this.wireless_onefile_txt.VisitedLinkColor = System.Drawing.Color.Black;
            this.wireless_onefile_txt.Click += new System.EventHandler(this.wireless_onefile_Click);
            // 
            // wireless_onefile_ico
            // 
            this.wireless_onefile_ico.Image = ((System.Drawing.Image)(resources.GetObject("wireless_onefile_ico.Image")));
            this.wireless_onefile_ico.Location = new System.Drawing.Point(23, 111);
            this.wireless_onefile_ico.Size = new System.Drawing.Size(32, 32);
            this.wireless_onefile_ico.Click += new System.EventHandler(this.wireless_onefile_Click);
            //             
            // Mnu_Close
            //             
            this.Mnu_Close.Text = "Close";
            this.Mnu_Close.Click += new EventHandler(Mnu_Close_Click);
            // 
            // SendPrintJobsForm
            // 
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.wireless_onefile_txt);
            this.Controls.Add(this.wireless_onefile_ico);
            this.Controls.Add(this.tgmethod_txt);
            this.Controls.Add(this.wireless_txt);
            this.Controls.Add(this.activesync_txt);
            this.Controls.Add(this.tgmethod_ico);
            this.Controls.Add(this.wireless_ico);
            this.Controls.Add(this.activesync_ico);
            this.Controls.Add(this.label1);
            this.Menu = this.mainMenu1;
            this.MinimizeBox = false;
            this.Text = "ActivePrint - Send Print Jobs";
            this.Load += new System.EventHandler(this.SendPrintJobsForm_Load);
        }

        #endregion

        private MainMenu mainMenu1;

        private void SendPrintJobsForm_Load(object sender, EventArgs e)
        {

        }

        #region EMBEDDED CONTROL EVENTS

        /// <summary>
        /// Shows the ClassicMessage dialog modally and disposes it once it closes, since ShowDialog
        /// does not dispose the form.
        /// </summary>
        private void activesync_Click(object sender, EventArgs e)
        {
            try
            {
                ClassicMessage message = new ClassicMessage();
                message.ShowDialog();
                message.Dispose();
            }
            catch (Exception ex)
            {
                ErrorHandler.ShowError(ex);
            }
        }

        private void wireless_Click(object sender, EventArgs e)
        {
            try
            {
                // Sends the whole stored queue over the network; only TransportResult.Success
                // leads to the prompt, and any other result returns without a message.
                TransportResult sts = NetworkTransport.Default.SendMultipleFiles(Settings.Default.PrintQueueClass);
                if (sts == TransportResult.Success)
                {
                    DialogResult dr = MessageBox.Show("Would you like to empty the print queue on this device?", "Empty Print Queue?", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                    if (dr == DialogResult.Yes)
                    {
                        // Answering Yes stores a fresh empty PrintQueueClass in place of the sent
                        // jobs and closes this form; No leaves both the queue and the form as they
                        // are.
                        Settings.Default.SaveQueueClass(new ActivePrint.ActivePrintCore.PrintQueueClass());
                        this.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorHandler.ShowError(ex);
            }
        }

        private void tgmethod_Click(object sender, EventArgs e)
        {
            try
            {
                // The add-on check comes first, so the user gets an explanation instead of a
                // transport call that cannot run.
                if (!APToGoTransport.Default.APToGoInstalled)
                {
                    MessageBox.Show("ActivePrint ToGo does not appear to be installed on this mobile device. If you have ActivePrint Professional, and have not yet received the ActivePrint ToGo addon, please contact Brightfield Software.", "ActivePrint ToGo Not Installed", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                    return;
                }
                else
                {
                    // Past the check, this follows the same send-then-offer-to-empty path as
                    // wireless_Click.
                    TransportResult sts = APToGoTransport.Default.SendMultipleFiles(Settings.Default.PrintQueueClass);
                    if (sts == TransportResult.Success)
                    {
                        DialogResult dr = MessageBox.Show("Would you like to empty the print queue on this device?", "Empty Print Queue?", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                        if (dr == DialogResult.Yes)
                        {
                            ActivePrint.Internals.Settings.Default.SaveQueueClass(new ActivePrint.ActivePrintCore.PrintQueueClass());
                            this.Close();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorHandler.ShowError(ex);
            }
        }

        private void wireless_onefile_Click(object sender, EventArgs e)
        {
            try
            {
                // Cancelling the picker leaves the method without sending anything.
                DialogResult dr = ofd.ShowDialog();
                if (dr == DialogResult.OK)
                {
                    // Passes only the file name, without its directory, plus the whole file read
                    // into memory; unlike the whole-queue routes, no prompt follows.
                    NetworkTransport.Default.SendOneFile(Path.GetFileName(ofd.FileName), ActivePrint.Helpers.FileEx.ReadAllBytes(ofd.FileName));
                }
            }
            catch (Exception ex)
            {
                ErrorHandler.ShowError(ex);
            }
        }
        #endregion

        private void Mnu_Close_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
