namespace ActivePrint_SP.Transports.Network.Forms
{
	partial class NewServerForm
	{
		#region Windows Form Designer generated code

		void InitializeComponent()
		{
      this.mainMenu1 = new System.Windows.Forms.MainMenu();
      this.Mnu_Ok = new System.Windows.Forms.MenuItem();
      this.Mnu_Cancel = new System.Windows.Forms.MenuItem();
      this.label1 = new System.Windows.Forms.Label();
      this.address_txt = new System.Windows.Forms.TextBox();
      // 
      // mainMenu1
      // 
      this.mainMenu1.MenuItems.Add(this.Mnu_Ok);
      this.mainMenu1.MenuItems.Add(this.Mnu_Cancel);
      // 
      // Mnu_Ok
      // 
      this.Mnu_Ok.Text = "OK";
      this.Mnu_Ok.Click += new System.EventHandler(this.Mnu_Ok_Click);
      // 
      // Mnu_Cancel
      // 
      this.Mnu_Cancel.Text = "Cancel";
      this.Mnu_Cancel.Click += new System.EventHandler(this.Mnu_Cancel_Click);
      // 
      // label1
      // 
      this.label1.Font = new System.Drawing.Font("Segoe Condensed", 9F, System.Drawing.FontStyle.Regular);
      this.label1.Location = new System.Drawing.Point(3, 0);
      this.label1.Size = new System.Drawing.Size(170, 63);
      this.label1.Text = "Please enter the IP address or computer name of the desktop/laptop running the Act" +
        "ivePrint System.";
      // 
      // address_txt
      // 
      this.address_txt.Location = new System.Drawing.Point(3, 66);
      this.address_txt.Size = new System.Drawing.Size(170, 24);
      // 
      // NewServerForm
      // 
      this.ClientSize = new System.Drawing.Size(176, 180);
      this.Controls.Add(this.label1);
      this.Controls.Add(this.address_txt);
      this.Menu = this.mainMenu1;
      this.Text = "ActivePrint - New Server";

		}

		#endregion

		private System.Windows.Forms.MainMenu mainMenu1;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.TextBox address_txt;
    private System.Windows.Forms.MenuItem Mnu_Ok;
    private System.Windows.Forms.MenuItem Mnu_Cancel;
	}
}
