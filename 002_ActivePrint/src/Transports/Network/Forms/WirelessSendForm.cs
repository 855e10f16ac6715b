/*
 * Picks a saved server and port, then sends a print queue over the network while showing progress
 * in the status label. Servers live in Settings.WirelessServers, keyed by address, with the port
 * stored as text. DrawList reloads the combo box and selects the first entry, which fires
 * SelectedIndexChanged to load that server's port into the spinner. Changing the spinner writes
 * the port back through AddServer, so the order of these events decides what gets saved.
 */
using System;
using System.Windows.Forms;
using ActivePrint.ActivePrintCore;
using ActivePrint.Internals;
using ActivePrint.Transports.Network.Internals;

namespace ActivePrint.Transports.Network.Forms
{
	class WirelessSendForm : Form
  {
    private PrintQueueClass _pqc;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.ComboBox serverlist_combo;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.NumericUpDown portnumber_updn;
    private System.Windows.Forms.Button newserver_btn;
    private System.Windows.Forms.Button deleteserver_btn;
    private System.Windows.Forms.Button sendprintjobs_btn;
    private System.Windows.Forms.Label status_txt;
    private System.Windows.Forms.MenuItem Mnu_Close;
    private System.Windows.Forms.MainMenu mainMenu1;

    public WirelessSendForm(PrintQueueClass pqc)
    {
      InitializeComponent();

      _pqc = pqc;

      // This runs after _pqc is set, and its selection already triggers the port load for the
      // first server.
      DrawList();
    }

    protected override void Dispose(bool disposing)
    {
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.mainMenu1 = new System.Windows.Forms.MainMenu();
      this.Mnu_Close = new System.Windows.Forms.MenuItem();
      this.label1 = new System.Windows.Forms.Label();
      this.serverlist_combo = new System.Windows.Forms.ComboBox();
      this.label2 = new System.Windows.Forms.Label();
      this.portnumber_updn = new System.Windows.Forms.NumericUpDown();
      this.newserver_btn = new System.Windows.Forms.Button();
      this.deleteserver_btn = new System.Windows.Forms.Button();
      this.sendprintjobs_btn = new System.Windows.Forms.Button();
      this.status_txt = new System.Windows.Forms.Label();
      // 
      // mainMenu1
      // 
      this.mainMenu1.MenuItems.Add(this.Mnu_Close);
      // 
      // Mnu_Close
      // 
      this.Mnu_Close.Text = "Close";
      this.Mnu_Close.Click += new System.EventHandler(this.Mnu_Close_Click);
      // 
      // label1
      // 
      this.label1.Location = new System.Drawing.Point(3, 0);
      this.label1.Size = new System.Drawing.Size(234, 19);
      this.label1.Text = "ActivePrint System Address:";
      // 
      // serverlist_combo
      // 
      this.serverlist_combo.Location = new System.Drawing.Point(3, 22);
      this.serverlist_combo.Size = new System.Drawing.Size(234, 22);
      this.serverlist_combo.SelectedIndexChanged += new System.EventHandler(this.serverlist_combo_SelectedIndexChanged);
      // 
      // label2
      // 
      this.label2.Location = new System.Drawing.Point(3, 47);
      this.label2.Size = new System.Drawing.Size(100, 20);
      this.label2.Text = "Port Number:";
      // 
      // portnumber_updn
      // 
      this.portnumber_updn.Location = new System.Drawing.Point(3, 70);
      this.portnumber_updn.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
      this.portnumber_updn.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
      this.portnumber_updn.Size = new System.Drawing.Size(100, 22);
      this.portnumber_updn.Value = new decimal(new int[] {
            8000,
            0,
            0,
            0});
      this.portnumber_updn.ValueChanged += new System.EventHandler(this.portnumber_updn_ValueChanged);
      // 
      // newserver_btn
      // 
      this.newserver_btn.Location = new System.Drawing.Point(109, 47);
      this.newserver_btn.Size = new System.Drawing.Size(128, 20);
      this.newserver_btn.Text = "New Server";
      this.newserver_btn.Click += new System.EventHandler(this.newserver_btn_Click);
      // 
      // deleteserver_btn
      // 
      this.deleteserver_btn.Location = new System.Drawing.Point(109, 70);
      this.deleteserver_btn.Size = new System.Drawing.Size(128, 20);
      this.deleteserver_btn.Text = "Delete Server";
      this.deleteserver_btn.Click += new System.EventHandler(this.deleteserver_btn_Click);
      // 
      // sendprintjobs_btn
      // 
      this.sendprintjobs_btn.Location = new System.Drawing.Point(56, 158);
      this.sendprintjobs_btn.Size = new System.Drawing.Size(128, 27);
      this.sendprintjobs_btn.Text = "Send Print Jobs";
      this.sendprintjobs_btn.Click += new System.EventHandler(this.sendprintjobs_btn_Click);
      // 
      // status_txt
      // 
      this.status_txt.Location = new System.Drawing.Point(3, 95);
      this.status_txt.Size = new System.Drawing.Size(234, 60);
      this.status_txt.TextAlign = System.Drawing.ContentAlignment.TopCenter;
      // 
      // WirelessSendForm
      // 
      this.ClientSize = new System.Drawing.Size(240, 268);
      this.Controls.Add(this.status_txt);
      this.Controls.Add(this.sendprintjobs_btn);
      this.Controls.Add(this.deleteserver_btn);
      this.Controls.Add(this.newserver_btn);
      this.Controls.Add(this.portnumber_updn);
      this.Controls.Add(this.label2);
      this.Controls.Add(this.serverlist_combo);
      this.Controls.Add(this.label1);
      this.Menu = this.mainMenu1;
      this.MinimizeBox = false;
      this.Text = "ActivePrint - Wireless";
    }

    void DrawList()
    {
      serverlist_combo.Items.Clear();
      foreach (string key in Settings.Default.WirelessServers.AllKeys)
      {
        serverlist_combo.Items.Add(key);
      }

      if (serverlist_combo.Items.Count > 0)
      {
        // Setting the index here runs serverlist_combo_SelectedIndexChanged, which loads the
        // stored port.
        serverlist_combo.SelectedIndex = 0;
      }
    }

    string SelectedAddress
    {
        get { return (string)serverlist_combo.SelectedItem;}
        // Assigning the item in code also fires SelectedIndexChanged, so the port follows the
        // address.
        set { serverlist_combo.SelectedItem = value;}
    }

    int SelectedPort
    {
        // The spinner is limited to 1 through 65535, so its value fits an int.
        get { return (int)portnumber_updn.Value; }
        set { portnumber_updn.Value = value;}
    }

    

    void newserver_btn_Click(object sender, EventArgs e)
    {
        NewServerForm nsf = new NewServerForm();
        if (nsf.ShowDialog() == DialogResult.OK)
        {
            // A new server always starts at port 8000, the spinner's default; the user adjusts it
            // afterwards.
            Settings.Default.AddServer(nsf.Address, 8000);
            DrawList();
            // DrawList selected index 0, so the new address is selected again here, which loads
            // its port of 8000.
            SelectedAddress = nsf.Address;
        }
    }

    void deleteserver_btn_Click(object sender, EventArgs e)
    {
        if (MessageBox.Show("Are you sure you want to remove this server from the list?", "Remove Server", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
        {
            // Removes the currently selected entry; the redraw then selects the first remaining
            // server, if any.
            Settings.Default.DeleteServer(SelectedAddress);
            DrawList();
        }
    }

    void NetworkEvent(object o, ActivePrint.Transports.Network.Internals.NetworkCommunication.NetworkEventArgs e)
    {
        status_txt.Text = e.Message;
        // Update repaints at once instead of waiting for the message loop, so each message shows
        // as it arrives.
        status_txt.Update();
        this.Update();
    }

    void serverlist_combo_SelectedIndexChanged(object sender, EventArgs e)
    {
        // The port is stored as text and parsed; for example, "8000" sets the spinner to 8000.
        SelectedPort = int.Parse(Settings.Default.WirelessServers[SelectedAddress]);
    }

    void portnumber_updn_ValueChanged(object sender, EventArgs e)
    {
        // Writes the spinner value back under the selected address; this also runs when a server
        // change loads a different port.
        Settings.Default.AddServer(SelectedAddress, SelectedPort);
    }

    void sendprintjobs_btn_Click(object sender, EventArgs e)
    {
      // Sends the whole queue to the selected address and port, routing progress messages to
      // NetworkEvent.
      ActivePrint.Transports.Network.Internals.NetworkCommunication.SendPrintJob(new ActivePrint.Transports.Network.Internals.NetworkCommunication.NetworkEvent(this.NetworkEvent), _pqc, this.SelectedAddress, this.SelectedPort);
    }

    void Mnu_Close_Click(object sender, EventArgs e)
    {
        Close();
    }
  }
}
