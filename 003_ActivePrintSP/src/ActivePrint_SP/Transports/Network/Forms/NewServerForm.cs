/*
 * Asks for the address of the computer running the ActivePrint System. When the dialog closes with
 * OK, the caller reads it through Address; Cancel closes it with DialogResult.Cancel.
 */
using System;
using System.Windows.Forms;

namespace ActivePrint_SP.Transports.Network.Forms
{
  partial class NewServerForm : Form
  {
    public NewServerForm()
    {
      InitializeComponent();
      address_txt.Focus();

      Resize += new EventHandler(NewServerForm_Resize);
    }

    void NewServerForm_Resize(object sender, EventArgs e)
    {
      this.label1.Left = 3;
      this.label1.Top = 3;
      this.label1.Width = this.Width - 6;
      this.address_txt.Width = this.Width - 6;
    }

    protected override void Dispose(bool disposing)
    {
      base.Dispose(disposing);
    }

    #region Properties

    public String Address
    {
      // Returns the raw text unchecked, so an empty box yields an empty string.
      get { return this.address_txt.Text; }
    }

    #endregion

    private void Mnu_Ok_Click(object sender, EventArgs e)
    {
      this.DialogResult = DialogResult.OK;
      Close();
    }

    private void Mnu_Cancel_Click(object sender, EventArgs e)
    {
      this.DialogResult = DialogResult.Cancel;
      Close();
    }
  }
}
