/*
 * Modal dialog that asks for the address or name of the computer to send print jobs to. OK and
 * Cancel each set DialogResult and close the form, so the caller should read Address only after
 * OK. The soft input panel is shown while the text box has focus and hidden when focus leaves it.
 */
using System;
using System.Windows.Forms;
using ActivePrint.Helpers;

namespace ActivePrint.Transports.Network.Forms
{
	class NewServerForm : Form
    {
        private System.Windows.Forms.MenuItem Mnu_OK;
        private System.Windows.Forms.MenuItem Mnu_Cancel;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox address_txt;
        private System.Windows.Forms.MainMenu mainMenu1;

        public NewServerForm()
        {
            InitializeComponent();

            address_txt.GotFocus += new EventHandler(address_txt_GotFocus);
            address_txt.LostFocus += new EventHandler(address_txt_LostFocus);

            this.Resize += new EventHandler(NewServerForm_Resize);
        }

        void NewServerForm_Resize(object sender, EventArgs e)
        {
            this.label1.Width = this.Width - 6;
            // Subtracting 6 keeps a 3-pixel margin on each side, which matches the controls' x of
            // 3.
            this.address_txt.Width = this.Width - 6;
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.label1 = new System.Windows.Forms.Label();
            this.address_txt = new System.Windows.Forms.TextBox();
            this.Mnu_OK = new System.Windows.Forms.MenuItem();
            this.Mnu_Cancel = new System.Windows.Forms.MenuItem();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.Mnu_OK);
            this.mainMenu1.MenuItems.Add(this.Mnu_Cancel);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(3, 0);
            this.label1.Size = new System.Drawing.Size(234, 49);
            this.label1.Text = "Please enter the IP address or computer name of the desktop/laptop running the Act" +
                "ivePrint System.";
            // 
            // address_txt
            // 
            this.address_txt.Location = new System.Drawing.Point(3, 64);
            this.address_txt.Size = new System.Drawing.Size(234, 21);
            // 
            // Mnu_OK
            // 
            this.Mnu_OK.Text = "OK";
            this.Mnu_OK.Click += new System.EventHandler(this.Mnu_OK_Click);
            // 
            // Mnu_Cancel
            // 
            this.Mnu_Cancel.Text = "Cancel";
            this.Mnu_Cancel.Click += new System.EventHandler(this.Mnu_Cancel_Click);
            // 
            // NewServerForm
            // 
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.address_txt);
            this.Controls.Add(this.label1);
            this.Menu = this.mainMenu1;
            this.MinimizeBox = false;
            this.Text = "ActivePrint - New Server";

        }

        public string Address
        {
            // Returns the text exactly as typed, with no trimming or checks, so it may be empty.
            get { return address_txt.Text; }
        }

        void Mnu_OK_Click(object sender, EventArgs e)
        {
            // Setting DialogResult before Close is what makes the caller's ShowDialog return OK.
            DialogResult = DialogResult.OK;
            Close();
        }

        void Mnu_Cancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        void address_txt_LostFocus(object sender, EventArgs e)
        {
          // Hides the soft keyboard again once the text box is no longer being edited.
          SystemControl.SIPEnabled = false;
        }

        void address_txt_GotFocus(object sender, EventArgs e)
        {
          SystemControl.SIPEnabled = true;
        }
    }
}
