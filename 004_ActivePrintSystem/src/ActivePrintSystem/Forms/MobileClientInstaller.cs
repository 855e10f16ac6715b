/*
 * Shows a dialog that puts the mobile client on a Windows Mobile device in one of two ways. One
 * way writes a Setup.ini into the CABFiles folder beside the executable and runs the desktop app
 * manager on it. The other copies the CAB files into a folder the user picks. Each button handler
 * picks its CAB name, then checks RAPI availability and whether a device is connected. If either
 * check fails, or the app manager cannot be started, it falls back to the folder export. The
 * shared InTheHand CAB goes along with each client CAB, and WriteSetupIni and RunAppManager share
 * one ini path, so each install must finish before the ini is rewritten.
 */
using System;
using System.Text;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using Microsoft.Win32;
using OpenNETCF.Desktop.Communication;
using ActivePrintSystem.Internals;
using static ActivePrintSystem.ActivePrintCore.PrintingCore;

namespace ActivePrintSystem.Forms
{
    internal class MobileClientInstaller : Form
    {
        #region Designer Controls
        private IContainer components;
        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MobileClientInstaller));
            this.label1 = new System.Windows.Forms.Label();
            this.wm2003_btn = new System.Windows.Forms.Button();
            this.wm5sp_btn = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.fbd = new System.Windows.Forms.FolderBrowserDialog();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label5 = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(726, 35);
            this.label1.TabIndex = 0;
            this.label1.Text = @"There are two versions of the ActivePrint Mobile Client available, each designed specifically for specific mobile devices. See below to decide which version you want to install to your mobile device.";
            // 
            // wm2003_btn
            // 
            this.wm2003_btn.Location = new System.Drawing.Point(12, 75);
            this.wm2003_btn.Name = "wm2003_btn";
            this.wm2003_btn.Size = new System.Drawing.Size(135, 68);
            this.wm2003_btn.TabIndex = 1;
            this.wm2003_btn.Text = "For PDAs running Pocket PC 2003SE, Windows Mobile 5, or 6";
            this.wm2003_btn.UseVisualStyleBackColor = true;
            this.wm2003_btn.Click += new System.EventHandler(this.wm2003_btn_Click);
            // 
            // wm5sp_btn
            // 
            this.wm5sp_btn.Location = new System.Drawing.Point(12, 149);
            this.wm5sp_btn.Name = "wm5sp_btn";
            this.wm5sp_btn.Size = new System.Drawing.Size(135, 68);
            this.wm5sp_btn.TabIndex = 3;
            this.wm5sp_btn.Text = "For SmartPhones running Windows Mobile 5 and Newer";
            this.wm5sp_btn.UseVisualStyleBackColor = true;
            this.wm5sp_btn.Click += new System.EventHandler(this.wm5sp_btn_Click);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(156, 75);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(292, 68);
            this.label2.TabIndex = 4;
            this.label2.Text = @"Use this version if your mobile device is running Pocket 2003 Second Edition (SE), Windows Mobile 5, or 6.";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(156, 149);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(292, 68);
            this.label4.TabIndex = 6;
            this.label4.Text = @"Use this version if your SmartPhone is running Windows Mobile 5, 2005, or Windows Mobile 6.";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // fbd
            // 
            this.fbd.Description = "Please select the directory where you want to export the ActivePrint Mobile Clien" +
                "t CAB file (which you can use to install the ActivePrint Mobile Client to your W" +
                "indows Mobile Device).";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Location = new System.Drawing.Point(454, 75);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(284, 142);
            this.groupBox1.TabIndex = 7;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Note: The Difference between PDAs and Smartphones";
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(6, 16);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(272, 82);
            this.label5.TabIndex = 0;
            this.label5.Text = "The easiest way to tell the difference between a Windows Mobile PDA and a Windows" +
                " Mobile Smartphone is that PDAs use touch sensitive screens and Smartphones do n" +
                "ot.";
            // 
            // MobileClientInstaller
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(750, 230);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.wm5sp_btn);
            this.Controls.Add(this.wm2003_btn);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MobileClientInstaller";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ActivePrint - Mobile Client Installation";
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }


        #endregion

        /// <summary>
        /// Every CAB source path and the generated Setup.ini resolve under this folder beside the
        /// running executable, so the folder must exist for both the copies and the ini write.
        /// </summary>
        private static string CABFileDirectory
        {
            get 
            {
                return System.IO.Path.Combine(Application.StartupPath, "CABFiles"); 
            }
        }

        private static string InTheHandCabName
        {
            get
            {
                return "InTheHand.Mobile.2.1.CAB"; 
            }
        }

        /// <summary>
        /// Supporting CAB that both handlers copy or install alongside their own client CAB.
        /// </summary>
        private static string InTheHandCabPath
        {
            get
            {
                return System.IO.Path.Combine(CABFileDirectory, InTheHandCabName);
            }
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button wm2003_btn;
        private System.Windows.Forms.Button wm5sp_btn;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.FolderBrowserDialog fbd;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label5;

        /// <summary>
        /// A new instance is built on every call, but the launcher only shows it when no form of
        /// this type is already open; otherwise the existing one is activated and the new one is
        /// never shown.
        /// </summary>
        public static void LaunchForm(IWin32Window owner)
        {
            Helpers.SingleFormLauncher.LaunchSingleForm(new MobileClientInstaller(), owner);
        }

        public static void LaunchForm()
        {
            Helpers.SingleFormLauncher.LaunchSingleForm(new MobileClientInstaller());
        }

        public MobileClientInstaller()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Opens a RAPI connection just long enough to ask whether a device is present; any
        /// exception, for example when the connection cannot be set up, is reported as no device.
        /// </summary>
        private bool DeviceConnectedOnActiveSync
        {
            get
            {
                try
                {
                    using (RAPI rapi = new RAPI())
                    {
                        return rapi.DevicePresent;
                    }
                }
                catch (Exception e)
                {
                    e.ToString();
                    return false;
                }
            }
        }
       
        /// <summary>
        /// The ini lives beside the CABs, so the CabFiles entry can name a CAB by file name alone
        /// and the app manager receives this one path.
        /// </summary>
        private string SetupIniPath
        {
            get
            {
                return System.IO.Path.Combine(CABFileDirectory, "Setup.ini");
            }
        }

        /// <summary>
        /// Overwrites the ini with a single-component description naming one CAB, in UTF-8 with no
        /// byte-order mark, so the first section header starts the file.
        /// </summary>
        private void WriteSetupIni(string cabname)
        {
            // The false argument truncates any earlier ini, so only the CAB named by the latest
            // call is ever described.
            using (StreamWriter w = new StreamWriter(SetupIniPath, false, new System.Text.UTF8Encoding(false)))
            {
                w.WriteLine("[CEAppManager]");
                w.WriteLine("Version      = 1.0");
                w.WriteLine("Component    = ActivePrint");
                w.WriteLine();
                w.WriteLine("[ActivePrint]");
                w.WriteLine("Description  = ActivePrint 5.0");
                w.WriteLine("Uninstall    = ActivePrint");
                // With cabname "InTheHand.Mobile.2.1.CAB" this writes "CabFiles     =
                // InTheHand.Mobile.2.1.CAB".
                w.WriteLine("CabFiles     = {0}", cabname);
                w.Flush();
            }
        }

        /// <summary>
        /// Finds the app manager through its App Paths registry entry, runs it on arg and blocks
        /// until it exits. It returns true whenever the process was started, whatever its exit
        /// code. It returns false when the default value is missing or any step throws.
        /// </summary>
        private static bool RunAppManager(string arg)
        {
            try
            {
                // If the key is absent OpenSubKey returns null, and the exception from the next
                // line is caught below, giving false.
                RegistryKey key = Registry.LocalMachine.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\App Paths\\CEAppMgr.exe");
                string runString = key.GetValue("") as string;
                key.Close();
                if (runString != null)
                {
                    // Both the executable path and the argument are wrapped in double quotes so
                    // paths with spaces stay single arguments; a null arg becomes an empty
                    // argument string.
                    Process process = Process.Start(string.Format("\"{0}\"", runString), ((arg == null) ? "" : string.Format("\"{0}\"", arg)));
                    // Waiting matters: the caller rewrites Setup.ini right after this returns, and
                    // the app manager must have finished reading the previous contents first.
                    process.WaitForExit();
                    process.Close();
                    return true;
                }
                return false;
            }
            catch (Exception e)
            {
                e.ToString();
                return false;
            }
        }

        private void wm2003_btn_Click(object sender, EventArgs e)
        {
            // Set before any branch runs, so it is true even if the user cancels the folder
            // dialog.
            Settings.Default.HasInstalledADevice = true;

            string cab_name = "ActivePrintMobileClient_5.CAB";
            string src_cab_path = System.IO.Path.Combine(MobileClientInstaller.CABFileDirectory, cab_name);

            // Without RAPI, exporting the CABs to a folder is the only path; cancelling the dialog
            // leaves the method with nothing copied.
            if (!ActiveSyncConversion.RAPIAvailable)
            {
                if (fbd.ShowDialog(this) == DialogResult.OK)
                {
                    // Files of the same name already in the chosen folder are overwritten.
                    System.IO.File.Copy(src_cab_path, System.IO.Path.Combine(fbd.SelectedPath, cab_name), true);
                    System.IO.File.Copy(MobileClientInstaller.InTheHandCabPath, System.IO.Path.Combine(fbd.SelectedPath, MobileClientInstaller.InTheHandCabName), true);
                    MessageBox.Show("The ActivePrint Mobile Client CAB files have been extracted to the directory you have chosen. To Install the Mobile Client, simply copy those CAB files to your device and run them using the File Explorer.", "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
            }
            else
            {
                // Direct install needs a device present; otherwise control drops to the folder
                // export below.
                if (DeviceConnectedOnActiveSync)
                {
                    //copy files to device
                    WriteSetupIni(InTheHandCabName);
                    // The InTheHand CAB is installed first. When the app manager cannot be
                    // launched, the client is exported instead and the client CAB is never
                    // installed.
                    if (!RunAppManager(SetupIniPath))
                    {
                        if (fbd.ShowDialog(this) == DialogResult.OK)
                        {
                            System.IO.File.Copy(src_cab_path, System.IO.Path.Combine(fbd.SelectedPath, cab_name), true);
                            System.IO.File.Copy(MobileClientInstaller.InTheHandCabPath, System.IO.Path.Combine(fbd.SelectedPath, MobileClientInstaller.InTheHandCabName), true);
                            MessageBox.Show("The ActivePrint Mobile Client CAB files have been extracted to the directory you have chosen. To Install the Mobile Client, simply copy those CAB files to your device and run them using the File Explorer.", "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                        }
                    }
                    else
                    {

                        // Only reached after the first app manager run returned, so overwriting
                        // the ini with the client CAB name cannot race the earlier install.
                        WriteSetupIni(cab_name);
                        RunAppManager(SetupIniPath);


                        MessageBox.Show("Congratulations! You have successfully installed the ActivePrint Mobile Client to the currently connected mobile device. To start using the ActivePrint Mobile Client simply go to Start->Programs then choose the ActivePrint Mobile Client.", "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                }
                else
                {
                    //Let Them Pick a directory
                    if (fbd.ShowDialog(this) == DialogResult.OK)
                    {
                        // Same export as the no-RAPI branch, used when RAPI exists but no device
                        // is connected.
                        System.IO.File.Copy(src_cab_path, System.IO.Path.Combine(fbd.SelectedPath, cab_name), true);
                        System.IO.File.Copy(MobileClientInstaller.InTheHandCabPath, System.IO.Path.Combine(fbd.SelectedPath, MobileClientInstaller.InTheHandCabName), true);
                        MessageBox.Show("The ActivePrint Mobile Client CAB files have been extracted to the directory you have chosen. To Install the Mobile Client, simply copy those CAB files to your device and run them using the File Explorer.", "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                }
            }

            
        }

        /// <summary>
        /// Follows the same steps as wm2003_btn_Click, differing only in the Smartphone client CAB
        /// name; the InTheHand CAB and ini handling are shared.
        /// </summary>
        private void wm5sp_btn_Click(object sender, EventArgs e)
        {
            Settings.Default.HasInstalledADevice = true;

            string cab_name = "ActivePrintMobileClient_Smartphone_5.CAB";
            string src_cab_path = System.IO.Path.Combine(MobileClientInstaller.CABFileDirectory, cab_name);

            if (!ActiveSyncConversion.RAPIAvailable)
            {
                if (fbd.ShowDialog(this) == DialogResult.OK)
                {
                    System.IO.File.Copy(src_cab_path, System.IO.Path.Combine(fbd.SelectedPath, cab_name), true);
                    System.IO.File.Copy(MobileClientInstaller.InTheHandCabPath, System.IO.Path.Combine(fbd.SelectedPath, MobileClientInstaller.InTheHandCabName), true);
                    MessageBox.Show("The ActivePrint Mobile Client CAB files have been extracted to the directory you have chosen. To Install the Mobile Client, simply copy those CAB files to your device and run them using the File Explorer.", "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
            }
            else
            {
                if (DeviceConnectedOnActiveSync)
                {
                    //copy files to device
                    WriteSetupIni(InTheHandCabName);
                    // Installs the shared InTheHand CAB first; if the app manager can't be
                    // started, the user is offered the folder export instead.
                    if (!RunAppManager(SetupIniPath))
                    {
                        if (fbd.ShowDialog(this) == DialogResult.OK)
                        {
                            System.IO.File.Copy(src_cab_path, System.IO.Path.Combine(fbd.SelectedPath, cab_name), true);
                            System.IO.File.Copy(MobileClientInstaller.InTheHandCabPath, System.IO.Path.Combine(fbd.SelectedPath, MobileClientInstaller.InTheHandCabName), true);
                            MessageBox.Show("The ActivePrint Mobile Client CAB files have been extracted to the directory you have chosen. To Install the Mobile Client, simply copy those CAB files to your device and run them using the File Explorer.", "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                        }
                    }
                    else
                    {

                        // The ini now names the Smartphone CAB, so the second run installs the
                        // client itself.
                        WriteSetupIni(cab_name);
                        RunAppManager(SetupIniPath);


                        MessageBox.Show("Congratulations! You have successfully installed the ActivePrint Mobile Client to the currently connected mobile device. To start using the ActivePrint Mobile Client simply go to Start->Programs then choose the ActivePrint Mobile Client.", "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                }
                else
                {
                    //Let Them Pick a directory
                    if (fbd.ShowDialog(this) == DialogResult.OK)
                    {
                        System.IO.File.Copy(src_cab_path, System.IO.Path.Combine(fbd.SelectedPath, cab_name), true);
                        System.IO.File.Copy(MobileClientInstaller.InTheHandCabPath, System.IO.Path.Combine(fbd.SelectedPath, MobileClientInstaller.InTheHandCabName), true);
                        MessageBox.Show("The ActivePrint Mobile Client CAB files have been extracted to the directory you have chosen. To Install the Mobile Client, simply copy those CAB files to your device and run them using the File Explorer.", "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                }
            }

            
        }



    }
}
