/*
 * Runs the first-run dialog: the constructor loads the saved opt-out flag into the checkbox, the
 * checkbox writes changes back to Settings, and each button hands off to a helper.
 */
using System;
using System.Windows.Forms;
using ActivePrintSystem.Helpers;
using ActivePrintSystem.Internals;

namespace ActivePrintSystem.Forms
{
    internal partial class FirstRunForm : Form
    {
        public FirstRunForm()
        {
            InitializeComponent();
            // This runs after InitializeComponent wires CheckedChanged, so a differing stored
            // value fires the handler, which writes that same value back.
            dontshowmessage_check.Checked = Settings.Default.FirstRunDisabled;
        }

        private void mobiledevice_installer_btn_Click(object sender, EventArgs e)
        {
            MobileClientInstaller.LaunchForm(this);
        }

        private void aptutorial_btn_Click(object sender, EventArgs e)
        {
            WebLauncher.LaunchWebAddress(Properties.Resources.ActivePrintTutorial);
            // The flag is set only if the launch above returns without throwing.
            Settings.Default.HasReadTutorial = true;
        }

        private void dontshowmessage_check_CheckedChanged(object sender, EventArgs e)
        {
            Settings.Default.FirstRunDisabled = dontshowmessage_check.Checked;
        }

        private void apx5_btn_Click(object sender, EventArgs e)
        {
            // Any exception from the launch goes to LoggingClass.ShowError instead of leaving the
            // click handler.
            try
            {
                WebLauncher.LaunchWebAddress(Properties.Resources.ActivePrintx5ServiceSite);

            }
            catch (Exception ex)
            {
                LoggingClass.ShowError(ex);
            }
        }
    }
}
