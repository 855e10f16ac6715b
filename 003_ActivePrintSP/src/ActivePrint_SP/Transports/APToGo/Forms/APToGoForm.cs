/*
 * Lists the storage cards found at the file system root and exports the given print queue to the
 * one the user picks. The constructor fills the list once. Mnu_Next_Click then builds paths from
 * the selection through ExportDirectory, creates the APToGo folder, copies the APToGo executable
 * there if absent and writes the queue's XML beside it. On success an instruction message is shown
 * and the dialog closes; on failure the error is shown and the dialog stays open.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ActivePrint_SP.Transports.APToGo.Internals;
using System.IO;
using ActivePrint_SP.Helpers;
using System.Collections;
using ActivePrint_SP.ActivePrintCore;

namespace ActivePrint_SP.Transports.APToGo.Forms
{
  partial class APToGoForm : Form
  {
    private PrintQueueClass _pqc;
    public APToGoForm(PrintQueueClass pqc)
    {
      _pqc = pqc;
      // Creates drivelist_list and its image list, so it must run before the loop below adds
      // items.
      InitializeComponent();

      // Add all the storage devices...
      drivelist_list.Items.Clear();
      foreach (string dir in StorageCards)
      {
        ListViewItem lvi = new ListViewItem(dir);
        // Index 0 is the only icon the designer loads into imageList1.
        lvi.ImageIndex = 0;
        drivelist_list.Items.Add(lvi);
      }

      Resize += new EventHandler(APToGoForm_Resize);
    }

    void APToGoForm_Resize(object sender, EventArgs e)
    {
      // The label sits at x=3, so subtracting 6 keeps a 3-pixel margin on both sides; the list
      // starts at x=0 and takes the full width.
      label1.Width = this.Width - 6;
      drivelist_list.Width = this.Width;
    }

    String[] StorageCards
    {
      get
      {
        ArrayList stores = new ArrayList();
        System.IO.DirectoryInfo info = new System.IO.DirectoryInfo("\\");

        // Find all the items that have both the temporary attribute and the directory attribute...
        FileAttributes findDirAttribute = FileAttributes.Temporary | FileAttributes.Directory;

        // Both bits must be set: an entry with only Directory masks to Directory alone and is
        // skipped.
        foreach (System.IO.FileSystemInfo dir in info.GetFileSystemInfos())
          if ((dir.Attributes & findDirAttribute) == findDirAttribute)
            stores.Add(dir.FullName);

        return (String[])stores.ToArray(typeof(String));
      }
    }

    protected override void Dispose(bool disposing)
    {
      base.Dispose(disposing);
    }

    #region Properties

    private String ExportDirectory
    {
      get
      {
        // A card listed as "\Storage Card" gives "\Storage Card\APToGo"; with no selection the
        // empty string carries into both paths below.
        if (this.drivelist_list.SelectedIndices.Count > 0)
          return System.IO.Path.Combine(this.drivelist_list.Items[this.drivelist_list.SelectedIndices[0]].Text, "APToGo");
        return String.Empty;
      }
    }
    private String ExecutableExportPath
    {
      get
      {
        if (ExportDirectory != String.Empty)
          return System.IO.Path.Combine(ExportDirectory, "APToGo.exe");
        return String.Empty;
      }
    }
    private String PrintQueueExportPath
    {
      get
      {
        if (ExportDirectory != String.Empty)
          return System.IO.Path.Combine(ExportDirectory, "printqueueclass.xml");
        return String.Empty;
      }
    }

    #endregion

    private static String NotifyMessage
    {
      get
      {
        using (StringWriter message = new StringWriter())
        {
          message.WriteLine("Your print queue has been exported to your storage card.");
          message.WriteLine();
          message.WriteLine("To begin your print job, simply run the file at \"\\APToGo\\aptogo.exe\" from your storage card on a .Net enabled desktop/laptop running Windows XP, Windows Vista, or Windows 2003.");
          message.Flush();
          return message.GetStringBuilder().ToString();
        }
      }
    }

    private void Mnu_Next_Click(object sender, EventArgs e)
    {
      if (this.drivelist_list.SelectedIndices.Count > 0)
      {
        Cursor.Current = Cursors.WaitCursor;
        try
        {
          if (!Directory.Exists(ExportDirectory))
            Directory.CreateDirectory(ExportDirectory);

          // File.Copy without overwrite throws on an existing target, so a copy from an earlier
          // export is kept; an empty source path also throws and lands in the catch.
          if (!File.Exists(ExecutableExportPath))
            File.Copy(APToGoInternals.APToGoSource, ExecutableExportPath);

          // Any queue from an earlier export is removed before the current one is written.
          if (File.Exists(PrintQueueExportPath))
            File.Delete(PrintQueueExportPath);
          FileEx.WriteAllBytes(PrintQueueExportPath, _pqc.XMLData);
        }
        catch (Exception ex)
        {
          // A card that is gone, full or write-protected shows the error and leaves the dialog
          // open, so another card can be chosen.
          ErrorHandler.ShowError(ex);
          return;
        }
        finally
        {
          Cursor.Current = Cursors.Default;
        }

        MessageBox.Show(NotifyMessage, "Print Queue Exported", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
        Close();
      }
    }
  }
}
