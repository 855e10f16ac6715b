/*
 * Lets the user pick a storage card and exports a print queue there. The constructor fills the
 * list with root folders that carry both the Directory and Temporary attributes. Clicking Next
 * creates an APToGo folder on the chosen entry, copies the runner executable if it is absent, and
 * replaces printqueueclass.xml with the queue's XML. It then shows instructions and closes. All
 * export paths come from the current list selection and are empty when nothing is selected.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using ActivePrint.ActivePrintCore;
using ActivePrint.Transports.APToGo.Internals;
using ActivePrint.Helpers;
using System.IO;

namespace ActivePrint.Transports.APToGo.Forms
{
	class APToGoForm : Form
    {
        private PrintQueueClass _pqc;
        private System.Windows.Forms.ListView drivelist_list;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.MenuItem Mnu_Next;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.MainMenu mainMenu1;

        public APToGoForm(PrintQueueClass pqc)
        {
            // The queue is kept only so it can be serialized when Next is clicked.
            _pqc = pqc;

            InitializeComponent();

            drivelist_list.Items.Clear();
            foreach (var drive in StorageCards)
            {
                var lvi = new ListViewItem(drive);
                // Every entry uses index 0, the single icon that InitializeComponent loads into
                // imageList1.
                lvi.ImageIndex = 0;
                drivelist_list.Items.Add(lvi);
            }

            this.Resize += new EventHandler(APToGoForm_Resize);
        }

        void APToGoForm_Resize(object sender, EventArgs e)
        {
            // Subtracting 6 leaves 3 pixels on each side, which matches the list's Left of 3.
            this.label1.Width = this.Width - 6;

            this.drivelist_list.Left = 3;
            this.drivelist_list.Top = this.label1.Bottom + 2;
            this.drivelist_list.Width = this.Width - 6;
            // The height subtracts the label and 7 more pixels for the 2-pixel gap and the bottom
            // margin; for example, a client height of 268 with the 33-pixel label gives 228.
            this.drivelist_list.Height = this.ClientSize.Height - this.label1.Height - 7;
        }

        string[] StorageCards
        {
            get
            {
                ArrayList result = new ArrayList();
                DirectoryInfo di = new DirectoryInfo("\\");

                // Both bits must be set; an ordinary folder lacks Temporary and is skipped.
                FileAttributes attribs = FileAttributes.Directory | FileAttributes.Temporary;
                FileSystemInfo[] infos = di.GetFileSystemInfos();
                foreach (FileSystemInfo info in infos)
                {
                    if ((info.Attributes & attribs) == attribs)
                    {
                        result.Add(info.FullName);
                    }
                }

                // With no matching folder this returns an empty array and the list stays blank.
                return (string[])result.ToArray(typeof(string));
            }
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(APToGoForm));
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.Mnu_Next = new System.Windows.Forms.MenuItem();
            this.drivelist_list = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.imageList1 = new System.Windows.Forms.ImageList();
            this.label1 = new System.Windows.Forms.Label();
            this.mainMenu1.MenuItems.Add(this.Mnu_Next);
            // 
            // Mnu_Next
            // 
            this.Mnu_Next.Text = "Next";
            this.Mnu_Next.Click += new System.EventHandler(this.Mnu_Next_Click);
            // 
            // drivelist_list
            // 
            this.drivelist_list.Columns.Add(this.columnHeader1);
            this.drivelist_list.Location = new System.Drawing.Point(3, 36);
            this.drivelist_list.Size = new System.Drawing.Size(234, 149);
            this.drivelist_list.SmallImageList = this.imageList1;
            this.drivelist_list.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "";
            this.columnHeader1.Width = 217;
            // 
            // imageList1
            // 
            this.imageList1.Images.Clear();
            this.imageList1.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource"))));
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(3, 0);
            this.label1.Size = new System.Drawing.Size(234, 33);
            this.label1.Text = "Please select the storage card you want to export the print queue to:";
            // 
            // APToGoForm
            // 
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.drivelist_list);
            this.Menu = this.mainMenu1;

            this.MinimizeBox = false;
            this.Text = "ActivePrint - ToGo";

            this.Load += new EventHandler(APToGoForm_Load);
        }


        void APToGoForm_Load(object sender, EventArgs e)
        {

        }

        string ExportDirectory
        {
          get
          {
              // Only the first selected index is used; an entry "\Card" gives "\Card\APToGo".
              if(drivelist_list.SelectedIndices.Count > 0)
              return Path.Combine(drivelist_list.Items[drivelist_list.SelectedIndices[0]].Text, "APToGo");

              return String.Empty;
          }
        }

        string ExecutableExportPath
        {
          get
          {
            // The derived paths are empty when nothing is selected, matching ExportDirectory's
            // empty result.
            if (ExportDirectory != String.Empty)
                return Path.Combine(ExportDirectory, "APToGo.exe");

              return String.Empty;
          }
        }

        string PrintQueueExportPath
        {
          get
          {
            if (ExportDirectory != String.Empty)
                return Path.Combine(ExportDirectory, "printqueueclass.xml");

              return String.Empty;
          }
        }

        static string NotifyMessage
        {
          get
          {
            using (StringWriter sw = new StringWriter())
            {
              sw.WriteLine("Your print queue has been exported to your storage card.");
              sw.WriteLine();
              sw.WriteLine("To begin your print job, simply run the file at \"\\APToGo\\aptogo.exe\" from your storage card on a .Net enabled desktop/laptop running Windows XP, Windows Vista, or Windows 2003.");
              sw.Flush();
              return sw.GetStringBuilder().ToString();
            }
          }
        }

        void Mnu_Next_Click(object sender, EventArgs e)
        {
          // Without a selection the click does nothing and the form stays open.
          if (drivelist_list.SelectedIndices.Count > 0)
          {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
              if (!Directory.Exists(ExportDirectory))
                Directory.CreateDirectory(ExportDirectory);

              // The executable is copied only when missing; a copy already on the card is left as
              // it is.
              if (!File.Exists(ExecutableExportPath))
                File.Copy(APToGoInternals.APToGoSource, ExecutableExportPath);

              // Any earlier queue file is removed before the new XML is written.
              if (File.Exists(PrintQueueExportPath))
                File.Delete(PrintQueueExportPath);

              FileEx.WriteAllBytes(PrintQueueExportPath, _pqc.XMLData);
            }
            finally
            {
              // The cursor is restored even if a file step throws; the exception then propagates,
              // so the message and Close are skipped.
              Cursor.Current = Cursors.Default;
            }

            // Reached only after every file step completed without throwing.
            MessageBox.Show(NotifyMessage, "Print Queue Exported", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);

            Close();
          }
        }

        


    }
}
