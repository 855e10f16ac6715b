/*
 * Sends a print queue over the network to a chosen server and keeps the server list and each
 * server's port in Settings. DrawList fills the combo from the stored servers and selects the
 * first. That selection's SelectedIndexChanged loads the server's port into the port box. Edits to
 * the port box are saved back for the selected server. Send passes the queue, address and port to
 * NetworkCommunication and shows each of its status messages.
 */
using System;
using System.Windows.Forms;
using ActivePrint_SP.Internals;
using ActivePrint_SP.Transports.Network.Internals;
using ActivePrint_SP.ActivePrintCore;

namespace ActivePrint_SP.Transports.Network.Forms
{
  partial class WirelessSendForm : Form
  {
    PrintQueueClass _pqc;
    public WirelessSendForm(PrintQueueClass pqc)
    {
      InitializeComponent();
      _pqc = pqc;
      // Runs after _pqc is set and, when a server exists, fires SelectedIndexChanged, so the port
      // box shows the first server's stored port.
      DrawList();
      Resize += new EventHandler(WirelessSendForm_Resize);
    }

    void WirelessSendForm_Resize(object sender, EventArgs e)
    {
      this.label1.Width = this.Width - 6;
      serverlist_combo.Width = this.Width - 6;
      label2.Width = this.Width - 6;
      portnumber_txt.Width = this.Width - 6;
      status_txt.Width = this.Width - 6;
    }

    protected override void Dispose(bool disposing)
    {
      base.Dispose(disposing);
    }

    private void DrawList()
    {
      serverlist_combo.Items.Clear();
      foreach (String ip in Settings.Default.WirelessServers.AllKeys)
        serverlist_combo.Items.Add(ip);

      // With no stored servers nothing is selected and SelectedAddress stays null.
      if (serverlist_combo.Items.Count > 0)
        serverlist_combo.SelectedIndex = 0;
    }

    private String SelectedAddress
    {
      get { return (String)serverlist_combo.SelectedItem; }
      set { serverlist_combo.SelectedItem = value; }
    }
    private bool SelectedPortIsValid
    {
      get
      {
        // Valid means only that int.Parse accepts the text: "8000" passes, "80a" fails.
        try { int.Parse(portnumber_txt.Text); return true; }
        catch (Exception ex)
        {
          ex.ToString();
          return false;
        }
      }
    }
    private int SelectedPort
    {
      get { return int.Parse(portnumber_txt.Text); }
      set { portnumber_txt.Text = value.ToString(); }
    }

    private void Mnu_NewServer_Click(object sender, EventArgs e)
    {
      NewServerForm serverForm = new NewServerForm();
      if (serverForm.ShowDialog() == DialogResult.OK)
      {
        // New servers start on port 8000; selecting the new address afterwards shows it in the
        // combo.
        Settings.Default.AddServer(serverForm.Address, 8000);
        DrawList();
        SelectedAddress = serverForm.Address;
      }
    }
    private void Mnu_DeleteServer_Click(object sender, EventArgs e)
    {
      if (MessageBox.Show("Are you sure you want to remove this server from the" +
          " list?", "Remove Server", MessageBoxButtons.YesNo, MessageBoxIcon.Question,
          MessageBoxDefaultButton.Button2) == DialogResult.Yes)
      {
        // DrawList then reselects the first remaining server, if any.
        Settings.Default.DeleteServer(SelectedAddress);
        DrawList();
      }
    }

    private void NetworkEvent(Object o, NetworkCommunication.NetworkEventArgs e)
    {
      status_txt.Text = e.Message;
      // Update repaints at once, so each message shows without waiting for the message loop.
      status_txt.Update();
      this.Update();
    }

    private void Mnu_Close_Click(object sender, EventArgs e)
    {
      Close();
    }

    /// <summary>
    /// The port box can hold a non-number only while no server is selected; nothing is sent then.
    /// </summary>
    private void Mnu_Send_Click(object sender, EventArgs e)
    {
      if (SelectedPortIsValid)
        NetworkCommunication.SendPrintJob(new NetworkCommunication.NetworkEvent(NetworkEvent), _pqc, SelectedAddress, SelectedPort);
    }

    private void serverlist_combo_SelectedIndexChanged(object sender, EventArgs e)
    {
      // Setting the port box raises TextChanged, which saves the same port back for this address.
      SelectedPort = int.Parse(Settings.Default.WirelessServers[SelectedAddress]);
    }

    /// <summary>
    /// A number is saved straight away as the selected server's port; anything else is replaced by
    /// the stored port, which raises this event again with a valid value. With no server selected
    /// there is no port to save or restore, so the text is left as it is.
    /// </summary>
    private void portnumber_txt_TextChanged(object sender, EventArgs e)
    {
      if (SelectedAddress == null)
        return;

      if (SelectedPortIsValid)
      {
        Settings.Default.AddServer(SelectedAddress, SelectedPort);
      }
      else
      {
        SelectedPort = int.Parse(Settings.Default.WirelessServers[SelectedAddress]);
      }
    }
  }
}
