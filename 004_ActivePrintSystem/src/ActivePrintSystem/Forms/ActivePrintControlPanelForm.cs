/*
 * Shows the ActivePrint control panel dialog, which loads the settings into its controls in the
 * constructor. Most controls write their change to Settings.Default as soon as it happens. The
 * wireless port and wireless-enabled values are held back until OK is pressed. The device list
 * mirrors AuthorizedDevices and is redrawn after each add or remove. The diagnostics page exports
 * the log, restarts the application, or resets the settings and then restarts.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ActivePrintSystem.Forms;
using System.Drawing.Printing;
using ActivePrintSystem.Helpers;
using System.IO;

namespace ActivePrintSystem.Forms
{
    internal class ActivePrintControlPanelForm : Form
    {

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Set by the port and wireless-enabled change handlers. ok_btn_Click writes those two
        /// settings only when this is true, so they are the only settings the form holds back until
        /// OK.
        /// </summary>
        private bool _wirelessport_enabled_changed = false;
        private TabControl maintab_view;
        private TabPage wireless_page;
        private Button ok_btn;
        private NumericUpDown wirelessport_updn;
        private Label label1;
        private CheckBox wirelessprintingenabled_btn;
        private CheckBox wirelesssecurityenabled_btn;
        private ListView wirelesssecurity_lst;
        private ColumnHeader columnHeader1;
        private Button removedevice_btn;
        private Button adddevice_btn;
        private TabPage general_page;
        private ComboBox printerlist_combo;
        private Label label2;
        private TabPage activesync_page;
        private CheckBox activesyncprinting_btn;
        private TabPage diagnostics_page;
        private SaveFileDialog log_sfd;
        private Button restartactiveprint_btn;
        private Label label3;
        private Button exportlog_btn;
        private Button resetsettings_btn;


        /// <summary>
        /// Both overloads hand a new instance to SingleFormLauncher, with or without an owner
        /// window.
        /// </summary>
        public static void LaunchForm(IWin32Window owner)
        {
            SingleFormLauncher.LaunchSingleForm(new ActivePrintControlPanelForm(), owner);
        }

        public static void LaunchForm()
        {
            SingleFormLauncher.LaunchSingleForm(new ActivePrintControlPanelForm());
        }

        /// <summary>
        /// InitializeComponent runs first because it creates the controls and wires their change
        /// handlers. The assignments below therefore fire those handlers, which write the loaded
        /// values straight back into Settings.Default.
        /// </summary>
        public ActivePrintControlPanelForm()
        {
            this.InitializeComponent();

            activesyncprinting_btn.Checked = ActivePrintSystem.Internals.Settings.Default.ActiveSyncPrintingEnabled;
            wirelessprintingenabled_btn.Checked = ActivePrintSystem.Internals.Settings.Default.WirelessPrintingEnabled;
            // The stored port must lie within the 1 to 10000 range set on the control, or
            // NumericUpDown throws ArgumentOutOfRangeException.
            wirelessport_updn.Value = ActivePrintSystem.Internals.Settings.Default.WirelessListenerPort;
            wirelesssecurityenabled_btn.Checked = ActivePrintSystem.Internals.Settings.Default.WirelessSecurityEnabled;
            DrawSecurityList();
            // Loading the port and the wireless checkbox above raised their change handlers and
            // set the flag, so it is cleared here. Otherwise OK would write the two values back
            // even though the user never changed them.
            _wirelessport_enabled_changed = false;

            foreach (string printer in PrinterSettings.InstalledPrinters)
            {
                this.printerlist_combo.Items.Add(printer);
            }
            this.printerlist_combo.SelectedItem = ActivePrintSystem.Internals.Settings.Default.DefaultActivePrintPrinter;
        }

        private void ActivePrintControlPanelForm_Load(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// Rebuilds the list from AuthorizedDevices.AuthorizedDeviceList, with one row per
        /// signature, so the view matches the stored list after each change.
        /// </summary>
        private void DrawSecurityList()
        {
            wirelesssecurity_lst.Items.Clear();
            foreach (string dev in AuthorizedDevices.AuthorizedDeviceList)
            {
                wirelesssecurity_lst.Items.Add(new ListViewItem(dev));
            }
        }

        private void ok_btn_Click(object sender, EventArgs e)
        {
            // The port and wireless-enabled values are written together whenever either one
            // changed. Closing the form any other way leaves both unsaved.
            if (_wirelessport_enabled_changed)
            {
                ActivePrintSystem.Internals.Settings.Default.WirelessListenerPort = (int) wirelessport_updn.Value;
                ActivePrintSystem.Internals.Settings.Default.WirelessPrintingEnabled = wirelessprintingenabled_btn.Checked;

            }
            this.Close();
        }

    

        private void wirelessport_updn_ValueChanged(object sender, EventArgs e)
        {
            _wirelessport_enabled_changed = true;
        }

        private void wirelessprintingenabled_btn_CheckedChanged(object sender, EventArgs e)
        {
            _wirelessport_enabled_changed = true;
        }

        private void wirelesssecurityenabled_btn_CheckedChanged(object sender, EventArgs e)
        {
            ActivePrintSystem.Internals.Settings.Default.WirelessSecurityEnabled = wirelesssecurityenabled_btn.Checked;
        }

        private void adddevice_btn_Click(object sender, EventArgs e)
        {
            using (NewWirelessDevice newdev = new NewWirelessDevice())
            {
                // The signature is added only when the dialog returns OK, but the list is redrawn
                // either way.
                if (newdev.ShowDialog(this) == DialogResult.OK)
                {
                    AuthorizedDevices.AddDevice(newdev.DeviceSig);
                }
            }
            DrawSecurityList();
        }

        private void removedevice_btn_Click(object sender, EventArgs e)
        {
            // MultiSelect is false, so at most one row is selected. Its text is the signature
            // passed to RemoveDevice.
            if (wirelesssecurity_lst.SelectedItems.Count == 0)
                return;
            AuthorizedDevices.RemoveDevice(wirelesssecurity_lst.SelectedItems[0].Text);
            DrawSecurityList();
        }

        private void activesyncprinting_btn_CheckedChanged(object sender, EventArgs e)
        {
            ActivePrintSystem.Internals.Settings.Default.ActiveSyncPrintingEnabled = activesyncprinting_btn.Checked;

        }

        private void restartactiveprint_btn_Click(object sender, EventArgs e)
        {
            // Close runs before Application.Restart, which exits this instance and starts a new
            // one.
            Close();
            Application.Restart();
        }

        private void exportlog_btn_Click(object sender, EventArgs e)
        {
            // Open the log
            string logData = LoggingClass.ExportLogData();
            // An empty log shows a message and returns before the save dialog opens. Otherwise the
            // whole text is written to the chosen file, replacing any existing content.
            if (logData == String.Empty)
            {
                MessageBox.Show("There does not appear to be anything in the ActivePrint System log.", "Nothing In The Log", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            if (log_sfd.ShowDialog(this) == DialogResult.OK)
            {
                File.WriteAllText(log_sfd.FileName, logData);
            }
        }

        private void printerlist_combo_SelectedIndexChanged(object sender, EventArgs e)
        {
            ActivePrintSystem.Internals.Settings.Default.DefaultActivePrintPrinter = (string)this.printerlist_combo.SelectedItem;
        }

        private void resetsettings_btn_Click(object sender, EventArgs e)
        {
            // Every setting goes back to its default, then the application restarts so it starts
            // from those values.
            ActivePrintSystem.Internals.Settings.Default.Reset();
            Close();
            Application.Restart();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ActivePrintControlPanelForm));
            this.maintab_view = new System.Windows.Forms.TabControl();
            this.general_page = new System.Windows.Forms.TabPage();
            this.label2 = new System.Windows.Forms.Label();
            this.printerlist_combo = new System.Windows.Forms.ComboBox();
            this.activesync_page = new System.Windows.Forms.TabPage();
            this.activesyncprinting_btn = new System.Windows.Forms.CheckBox();
            this.wireless_page = new System.Windows.Forms.TabPage();
            this.removedevice_btn = new System.Windows.Forms.Button();
            this.adddevice_btn = new System.Windows.Forms.Button();
            this.wirelesssecurity_lst = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.wirelesssecurityenabled_btn = new System.Windows.Forms.CheckBox();
            this.wirelessport_updn = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.wirelessprintingenabled_btn = new System.Windows.Forms.CheckBox();
            this.diagnostics_page = new System.Windows.Forms.TabPage();
            this.resetsettings_btn = new System.Windows.Forms.Button();
            this.exportlog_btn = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.restartactiveprint_btn = new System.Windows.Forms.Button();
            this.ok_btn = new System.Windows.Forms.Button();
            this.log_sfd = new System.Windows.Forms.SaveFileDialog();
            this.maintab_view.SuspendLayout();
            this.general_page.SuspendLayout();
            this.activesync_page.SuspendLayout();
            this.wireless_page.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.wirelessport_updn)).BeginInit();
            this.diagnostics_page.SuspendLayout();
            this.SuspendLayout();
            // 
            // maintab_view
            // 
            this.maintab_view.Controls.Add(this.general_page);
            this.maintab_view.Controls.Add(this.activesync_page);
            this.maintab_view.Controls.Add(this.wireless_page);
            this.maintab_view.Controls.Add(this.diagnostics_page);
            this.maintab_view.Location = new System.Drawing.Point(12, 12);
            this.maintab_view.Name = "maintab_view";
            this.maintab_view.SelectedIndex = 0;
            this.maintab_view.Size = new System.Drawing.Size(665, 291);
            this.maintab_view.TabIndex = 0;
            // 
            // general_page
            // 
            this.general_page.Controls.Add(this.label2);
            this.general_page.Controls.Add(this.printerlist_combo);
            this.general_page.Location = new System.Drawing.Point(4, 22);
            this.general_page.Name = "general_page";
            this.general_page.Size = new System.Drawing.Size(657, 265);
            this.general_page.TabIndex = 1;
            this.general_page.Text = "General";
            this.general_page.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(3, 8);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(131, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Default ActivePrint Printer:";
            // 
            // printerlist_combo
            // 
            this.printerlist_combo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.printerlist_combo.FormattingEnabled = true;
            this.printerlist_combo.Location = new System.Drawing.Point(6, 24);
            this.printerlist_combo.Name = "printerlist_combo";
            this.printerlist_combo.Size = new System.Drawing.Size(348, 21);
            this.printerlist_combo.TabIndex = 0;
            this.printerlist_combo.SelectedIndexChanged += new System.EventHandler(this.printerlist_combo_SelectedIndexChanged);
            // 
            // activesync_page
            // 
            this.activesync_page.Controls.Add(this.activesyncprinting_btn);
            this.activesync_page.Location = new System.Drawing.Point(4, 22);
            this.activesync_page.Name = "activesync_page";
            this.activesync_page.Size = new System.Drawing.Size(657, 265);
            this.activesync_page.TabIndex = 2;
            this.activesync_page.Text = "ActiveSync/Mobile Device Center Printing";
            this.activesync_page.UseVisualStyleBackColor = true;
            // 
            // activesyncprinting_btn
            // 
            this.activesyncprinting_btn.AutoSize = true;
            this.activesyncprinting_btn.Location = new System.Drawing.Point(6, 6);
            this.activesyncprinting_btn.Name = "activesyncprinting_btn";
            this.activesyncprinting_btn.Size = new System.Drawing.Size(267, 17);
            this.activesyncprinting_btn.TabIndex = 0;
            this.activesyncprinting_btn.Text = "ActiveSync/Mobile Device Center Printing Enabled";
            this.activesyncprinting_btn.UseVisualStyleBackColor = true;
            this.activesyncprinting_btn.CheckedChanged += new System.EventHandler(this.activesyncprinting_btn_CheckedChanged);
            // 
            // wireless_page
            // 
            this.wireless_page.Controls.Add(this.removedevice_btn);
            this.wireless_page.Controls.Add(this.adddevice_btn);
            this.wireless_page.Controls.Add(this.wirelesssecurity_lst);
            this.wireless_page.Controls.Add(this.wirelesssecurityenabled_btn);
            this.wireless_page.Controls.Add(this.wirelessport_updn);
            this.wireless_page.Controls.Add(this.label1);
            this.wireless_page.Controls.Add(this.wirelessprintingenabled_btn);
            this.wireless_page.Location = new System.Drawing.Point(4, 22);
            this.wireless_page.Name = "wireless_page";
            this.wireless_page.Padding = new System.Windows.Forms.Padding(3);
            this.wireless_page.Size = new System.Drawing.Size(657, 265);
            this.wireless_page.TabIndex = 0;
            this.wireless_page.Text = "Wireless Printing";
            this.wireless_page.UseVisualStyleBackColor = true;
            // 
            // removedevice_btn
            // 
            this.removedevice_btn.Location = new System.Drawing.Point(317, 236);
            this.removedevice_btn.Name = "removedevice_btn";
            this.removedevice_btn.Size = new System.Drawing.Size(75, 23);
            this.removedevice_btn.TabIndex = 6;
            this.removedevice_btn.Text = "Remove";
            this.removedevice_btn.UseVisualStyleBackColor = true;
            this.removedevice_btn.Click += new System.EventHandler(this.removedevice_btn_Click);
            // 
            // adddevice_btn
            // 
            this.adddevice_btn.Location = new System.Drawing.Point(236, 236);
            this.adddevice_btn.Name = "adddevice_btn";
            this.adddevice_btn.Size = new System.Drawing.Size(75, 23);
            this.adddevice_btn.TabIndex = 5;
            this.adddevice_btn.Text = "Add...";
            this.adddevice_btn.UseVisualStyleBackColor = true;
            this.adddevice_btn.Click += new System.EventHandler(this.adddevice_btn_Click);
            // 
            // wirelesssecurity_lst
            // 
            this.wirelesssecurity_lst.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.wirelesssecurity_lst.Location = new System.Drawing.Point(236, 29);
            this.wirelesssecurity_lst.MultiSelect = false;
            this.wirelesssecurity_lst.Name = "wirelesssecurity_lst";
            this.wirelesssecurity_lst.Size = new System.Drawing.Size(310, 201);
            this.wirelesssecurity_lst.TabIndex = 4;
            this.wirelesssecurity_lst.UseCompatibleStateImageBehavior = false;
            this.wirelesssecurity_lst.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Authorized Device Signature";
            this.columnHeader1.Width = 292;
            // 
            // wirelesssecurityenabled_btn
            // 
            this.wirelesssecurityenabled_btn.AutoSize = true;
            this.wirelesssecurityenabled_btn.Location = new System.Drawing.Point(236, 6);
            this.wirelesssecurityenabled_btn.Name = "wirelesssecurityenabled_btn";
            this.wirelesssecurityenabled_btn.Size = new System.Drawing.Size(149, 17);
            this.wirelesssecurityenabled_btn.TabIndex = 1;
            this.wirelesssecurityenabled_btn.Text = "Wireless Security Enabled";
            this.wirelesssecurityenabled_btn.UseVisualStyleBackColor = true;
            this.wirelesssecurityenabled_btn.CheckedChanged += new System.EventHandler(this.wirelesssecurityenabled_btn_CheckedChanged);
            // 
            // wirelessport_updn
            // 
            this.wirelessport_updn.Location = new System.Drawing.Point(60, 52);
            this.wirelessport_updn.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.wirelessport_updn.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.wirelessport_updn.Name = "wirelessport_updn";
            this.wirelessport_updn.Size = new System.Drawing.Size(80, 20);
            this.wirelessport_updn.TabIndex = 3;
            this.wirelessport_updn.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.wirelessport_updn.ValueChanged += new System.EventHandler(this.wirelessport_updn_ValueChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 36);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(134, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Wireless Printing TCP Port:";
            // 
            // wirelessprintingenabled_btn
            // 
            this.wirelessprintingenabled_btn.AutoSize = true;
            this.wirelessprintingenabled_btn.Location = new System.Drawing.Point(6, 6);
            this.wirelessprintingenabled_btn.Name = "wirelessprintingenabled_btn";
            this.wirelessprintingenabled_btn.Size = new System.Drawing.Size(146, 17);
            this.wirelessprintingenabled_btn.TabIndex = 1;
            this.wirelessprintingenabled_btn.Text = "Wireless Printing Enabled";
            this.wirelessprintingenabled_btn.UseVisualStyleBackColor = true;
            this.wirelessprintingenabled_btn.CheckedChanged += new System.EventHandler(this.wirelessprintingenabled_btn_CheckedChanged);
            // 
            // diagnostics_page
            // 
            this.diagnostics_page.Controls.Add(this.resetsettings_btn);
            this.diagnostics_page.Controls.Add(this.exportlog_btn);
            this.diagnostics_page.Controls.Add(this.label3);
            this.diagnostics_page.Controls.Add(this.restartactiveprint_btn);
            this.diagnostics_page.Location = new System.Drawing.Point(4, 22);
            this.diagnostics_page.Name = "diagnostics_page";
            this.diagnostics_page.Size = new System.Drawing.Size(657, 265);
            this.diagnostics_page.TabIndex = 3;
            this.diagnostics_page.Text = "ActivePrint Diagnostics";
            this.diagnostics_page.UseVisualStyleBackColor = true;
            // 
            // resetsettings_btn
            // 
            this.resetsettings_btn.Location = new System.Drawing.Point(6, 132);
            this.resetsettings_btn.Name = "resetsettings_btn";
            this.resetsettings_btn.Size = new System.Drawing.Size(120, 40);
            this.resetsettings_btn.TabIndex = 4;
            this.resetsettings_btn.Text = "Reset All Settings";
            this.resetsettings_btn.UseVisualStyleBackColor = true;
            this.resetsettings_btn.Click += new System.EventHandler(this.resetsettings_btn_Click);
            // 
            // exportlog_btn
            // 
            this.exportlog_btn.Location = new System.Drawing.Point(6, 40);
            this.exportlog_btn.Name = "exportlog_btn";
            this.exportlog_btn.Size = new System.Drawing.Size(120, 40);
            this.exportlog_btn.TabIndex = 3;
            this.exportlog_btn.Text = "Export ActivePrint Log";
            this.exportlog_btn.UseVisualStyleBackColor = true;
            this.exportlog_btn.Click += new System.EventHandler(this.exportlog_btn_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(3, 8);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(312, 13);
            this.label3.TabIndex = 0;
            this.label3.Text = "Use these features when you are having trouble with ActivePrint.";
            // 
            // restartactiveprint_btn
            // 
            this.restartactiveprint_btn.Location = new System.Drawing.Point(6, 86);
            this.restartactiveprint_btn.Name = "restartactiveprint_btn";
            this.restartactiveprint_btn.Size = new System.Drawing.Size(120, 40);
            this.restartactiveprint_btn.TabIndex = 2;
            this.restartactiveprint_btn.Text = "Restart ActivePrint";
            this.restartactiveprint_btn.UseVisualStyleBackColor = true;
            this.restartactiveprint_btn.Click += new System.EventHandler(this.restartactiveprint_btn_Click);
            // 
            // ok_btn
            // 
            this.ok_btn.Location = new System.Drawing.Point(683, 12);
            this.ok_btn.Name = "ok_btn";
            this.ok_btn.Size = new System.Drawing.Size(75, 23);
            this.ok_btn.TabIndex = 0;
            this.ok_btn.Text = "OK";
            this.ok_btn.UseVisualStyleBackColor = true;
            this.ok_btn.Click += new System.EventHandler(this.ok_btn_Click);
            // 
            // log_sfd
            // 
            this.log_sfd.Filter = "Text Files (*.txt)|*.txt";
            // 
            // ActivePrintControlPanelForm
            // 
            this.AcceptButton = this.ok_btn;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(770, 315);
            this.Controls.Add(this.ok_btn);
            this.Controls.Add(this.maintab_view);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ActivePrintControlPanelForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ActivePrint - Control Panel";
            this.Load += new System.EventHandler(this.ActivePrintControlPanelForm_Load);
            this.maintab_view.ResumeLayout(false);
            this.general_page.ResumeLayout(false);
            this.general_page.PerformLayout();
            this.activesync_page.ResumeLayout(false);
            this.activesync_page.PerformLayout();
            this.wireless_page.ResumeLayout(false);
            this.wireless_page.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.wirelessport_updn)).EndInit();
            this.diagnostics_page.ResumeLayout(false);
            this.diagnostics_page.PerformLayout();
            this.ResumeLayout(false);

        }

    }
}
