namespace ActivePrint_SP.Transports.Network.Forms
{
	partial class WirelessSendForm
	{
		#region Windows Form Designer generated code

		void InitializeComponent()
		{
      this.mainMenu1 = new System.Windows.Forms.MainMenu();
      this.label1 = new System.Windows.Forms.Label();
      this.serverlist_combo = new System.Windows.Forms.ComboBox();
      this.portnumber_txt = new System.Windows.Forms.TextBox();
      this.label2 = new System.Windows.Forms.Label();
      this.status_txt = new System.Windows.Forms.Label();
      this.Mnu_Send = new System.Windows.Forms.MenuItem();
      this.menuItem1 = new System.Windows.Forms.MenuItem();
      this.Mnu_NewServer = new System.Windows.Forms.MenuItem();
      this.Mnu_DeleteServer = new System.Windows.Forms.MenuItem();
      this.menuItem2 = new System.Windows.Forms.MenuItem();
      this.Mnu_Close = new System.Windows.Forms.MenuItem();
      // 
      // mainMenu1
      // 
      this.mainMenu1.MenuItems.Add(this.Mnu_Send);
      this.mainMenu1.MenuItems.Add(this.menuItem1);

      // 
      // label1
      // 
      this.label1.Font = new System.Drawing.Font("Segoe Condensed", 9F, System.Drawing.FontStyle.Regular);
      this.label1.Location = new System.Drawing.Point(0, 0);
      this.label1.Size = new System.Drawing.Size(152, 19);
      this.label1.Text = "ActivePrint System Address:";
      // 
      // serverlist_combo
      // 
      this.serverlist_combo.Location = new System.Drawing.Point(3, 22);
      this.serverlist_combo.Size = new System.Drawing.Size(170, 24);
      this.serverlist_combo.SelectedIndexChanged += new System.EventHandler(this.serverlist_combo_SelectedIndexChanged);
      // 
      // portnumber_txt
      // 
      this.portnumber_txt.Location = new System.Drawing.Point(3, 69);
      this.portnumber_txt.Size = new System.Drawing.Size(170, 24);
      this.portnumber_txt.Text = "8000";
      this.portnumber_txt.TextChanged += new System.EventHandler(this.portnumber_txt_TextChanged);
      // 
      // label2
      // 
      this.label2.Font = new System.Drawing.Font("Segoe Condensed", 9F, System.Drawing.FontStyle.Regular);
      this.label2.Location = new System.Drawing.Point(3, 49);
      this.label2.Size = new System.Drawing.Size(152, 17);
      this.label2.Text = "Port Number:";
      // 
      // status_txt
      // 
      this.status_txt.Font = new System.Drawing.Font("Segoe Condensed", 9F, System.Drawing.FontStyle.Regular);
      this.status_txt.Location = new System.Drawing.Point(3, 96);
      this.status_txt.Size = new System.Drawing.Size(170, 84);
      this.status_txt.TextAlign = System.Drawing.ContentAlignment.TopCenter;
      // 
      // Mnu_Send
      // 
      this.Mnu_Send.Text = "Send";
      this.Mnu_Send.Click += new System.EventHandler(this.Mnu_Send_Click);
      // 
      // menuItem1
      // 
      this.menuItem1.MenuItems.Add(this.Mnu_NewServer);
      this.menuItem1.MenuItems.Add(this.Mnu_DeleteServer);
      this.menuItem1.MenuItems.Add(this.menuItem2);
      this.menuItem1.MenuItems.Add(this.Mnu_Close);
      this.menuItem1.Text = "Options";
      // 
      // Mnu_NewServer
      // 
      this.Mnu_NewServer.Text = "New Server";
      this.Mnu_NewServer.Click += new System.EventHandler(this.Mnu_NewServer_Click);
      // 
      // Mnu_DeleteServer
      // 
      this.Mnu_DeleteServer.Text = "Delete Server";
      this.Mnu_DeleteServer.Click += new System.EventHandler(this.Mnu_DeleteServer_Click);
      // 
      // menuItem2
      // 
      this.menuItem2.Text = "-";
      // 
      // Mnu_Close
      // 
      this.Mnu_Close.Text = "Close";
      this.Mnu_Close.Click += new System.EventHandler(this.Mnu_Close_Click);
      // 
      // WirelessSendForm
      // 
      this.ClientSize = new System.Drawing.Size(176, 180);
      this.Controls.Add(this.label1);
      this.Controls.Add(this.serverlist_combo);
      this.Controls.Add(this.portnumber_txt);
      this.Controls.Add(this.label2);
      this.Controls.Add(this.status_txt);
      this.Menu = this.mainMenu1;
      this.Text = "ActivePrint - Wireless";

		}

		#endregion

		private System.Windows.Forms.MainMenu mainMenu1;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.ComboBox serverlist_combo;
    private System.Windows.Forms.TextBox portnumber_txt;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.Label status_txt;
    private System.Windows.Forms.MenuItem Mnu_Send;
    private System.Windows.Forms.MenuItem menuItem1;
    private System.Windows.Forms.MenuItem Mnu_NewServer;
    private System.Windows.Forms.MenuItem Mnu_DeleteServer;
    private System.Windows.Forms.MenuItem menuItem2;
    private System.Windows.Forms.MenuItem Mnu_Close;
	}
}
