/*
 * Lists the jobs of the print queue kept in settings and lets the user cancel a job or edit its
 * properties from a context menu. SetQueueList rebuilds the list from _queue.PrintJobs in order,
 * so a row's index equals its job's index. Both menu actions rely on that to find the job, then
 * save the queue through settings and rebuild the list. Errors in these steps go to ErrorHandler
 * instead of propagating.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ActivePrint.Internals;
using ActivePrint.ActivePrintCore;
using PrintJobClass = ActivePrint.ActivePrintCore.PrintQueueClass.PrintJobClass;

namespace ActivePrint.Forms
{
    internal class PrintJobsForm : System.Windows.Forms.Form
    {

        private System.Windows.Forms.ListView queue_lst;
        /// <summary>
        /// Read from settings once in the constructor; cancel and properties edits change this
        /// object and save it back.
        /// </summary>
        private PrintQueueClass _queue = null;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ContextMenu PrintJobContextMenu;
        private System.Windows.Forms.MenuItem CtxMnu_CancelJob;
        private System.Windows.Forms.MenuItem menuItem2;
        private System.Windows.Forms.MenuItem CtxMnu_PrintJobProperties;
        private System.Windows.Forms.MenuItem Mnu_Close;
        private System.Windows.Forms.MainMenu mainMenu1;


        public PrintJobsForm()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            _queue = ActivePrint.Internals.Settings.Default.PrintQueueClass;
            // The add order fixes image indices 0 to 10, so any ImageIndex set on the queue's list
            // items refers to this order.
            imageList1.Images.Add(ActivePrint.Properties.Resources.blankicon);
            imageList1.Images.Add(ActivePrint.Properties.Resources.bmp);
            imageList1.Images.Add(ActivePrint.Properties.Resources.word16);
            imageList1.Images.Add(ActivePrint.Properties.Resources.gif);
            imageList1.Images.Add(ActivePrint.Properties.Resources.html);
            imageList1.Images.Add(ActivePrint.Properties.Resources.jpeg);
            imageList1.Images.Add(ActivePrint.Properties.Resources.powerpoint16);
            imageList1.Images.Add(ActivePrint.Properties.Resources.notes16);
            imageList1.Images.Add(ActivePrint.Properties.Resources.excel16);
            imageList1.Images.Add(ActivePrint.Properties.Resources.appointment16);
            imageList1.Images.Add(ActivePrint.Properties.Resources.contact16);
            queue_lst.SmallImageList = imageList1;
            // Runs after _queue and the image list are set, since it reads the jobs and their rows
            // draw from the icons.
            SetQueueList();
            queue_lst.ContextMenu = this.PrintJobContextMenu;
            Resize += new EventHandler(PrintJobsForm_Resize);
            
        }
        

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.queue_lst = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.PrintJobContextMenu = new System.Windows.Forms.ContextMenu();
            this.CtxMnu_CancelJob = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.CtxMnu_PrintJobProperties = new System.Windows.Forms.MenuItem();
            this.imageList1 = new System.Windows.Forms.ImageList();
            this.Mnu_Close = new System.Windows.Forms.MenuItem();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.Mnu_Close);
            // 
            // queue_lst
            // 
            this.queue_lst.Columns.Add(this.columnHeader1);
            this.queue_lst.Location = new System.Drawing.Point(0, 0);
            this.queue_lst.Size = new System.Drawing.Size(240, 188);
            this.queue_lst.View = System.Windows.Forms.View.List;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Document Name";
            this.columnHeader1.Width = 237;
            // 
            // PrintJobContextMenu
            // 
            this.PrintJobContextMenu.MenuItems.Add(this.CtxMnu_CancelJob);
            this.PrintJobContextMenu.MenuItems.Add(this.menuItem2);
            this.PrintJobContextMenu.MenuItems.Add(this.CtxMnu_PrintJobProperties);
            // 
            // CtxMnu_CancelJob
            // 
            this.CtxMnu_CancelJob.Text = "Cancel";
            this.CtxMnu_CancelJob.Click += new System.EventHandler(this.CtxMnu_CancelJob_Click);
            // 
            // menuItem2
            // 
            this.menuItem2.Text = "-";
            // 
            // CtxMnu_PrintJobProperties
            // 
            this.CtxMnu_PrintJobProperties.Text = "Properties";
            this.CtxMnu_PrintJobProperties.Click += new System.EventHandler(this.CtxMnu_PrintJobProperties_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            // 
            // Mnu_Close
            // 
            this.Mnu_Close.Text = "Close";
            this.Mnu_Close.Click += new System.EventHandler(this.Mnu_Close_Click);
            // 
            // PrintJobsForm
            // 
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.queue_lst);
            this.Menu = this.mainMenu1;
            this.MinimizeBox = false;
            this.Text = "ActivePrint - Print Jobs";
            this.Load += new System.EventHandler(this.PrintJobsForm_Load);

        }

        private void PrintJobsForm_Load(object sender, EventArgs e)
        {

        }
        #region Event Handlers
        private void PrintJobsForm_Resize(object sender, EventArgs e)
        {
            queue_lst.Left = 0;
            queue_lst.Top = 0;
            // Keeps the list filling the whole client area after each resize.
            queue_lst.Size = this.ClientSize;
        }
        private void SetQueueList()
        {
            try
            {
                // Clearing first avoids duplicate rows when this runs again after a cancel or an
                // edit.
                queue_lst.Items.Clear();
                foreach (PrintJobClass item in _queue.PrintJobs)
                {
                    queue_lst.Items.Add(item.ListViewItem);
                }
            }
            catch (Exception e1)
            {
                // A failure partway through leaves the rows added so far on screen.
                ActivePrint.Helpers.ErrorHandler.ShowError(e1);
            }
        }
        private void CtxMnu_CancelJob_Click(object sender, EventArgs e)
        {
            try
            {
                // Only the first selected row is used; with nothing selected the command does
                // nothing.
                if (queue_lst.SelectedIndices.Count > 0)
                {
                    if (MessageBox.Show("Are you sure you want to cancel the selected print job?", "Cancel Print Job?", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                    {
                        // Removing by row index is valid because SetQueueList added rows in
                        // PrintJobs order. The queue is saved before the list is redrawn.
                        _queue.PrintJobs.RemoveAt(queue_lst.SelectedIndices[0]);
                        ActivePrint.Internals.Settings.Default.SaveQueueClass(_queue);
                        SetQueueList();
                    }
                }
            }
            catch (Exception e1)
            {
                ActivePrint.Helpers.ErrorHandler.ShowError(e1);
            }
        }
        private void CtxMnu_PrintJobProperties_Click(object sender, EventArgs e)
        {
            try
            {
                if (queue_lst.SelectedIndices.Count > 0)
                {
                    // Passes the job at the selected index of the settings queue to the dialog,
                    // which edits that object as its controls change.
                    PrintJobProperties pjp = new PrintJobProperties(ActivePrint.Internals.Settings.Default.PrintQueueClass.PrintJobs[queue_lst.SelectedIndices[0]]);
                    // Only OK writes the edited job back and saves it; Cancel leaves the queue as
                    // it was.
                    if (pjp.ShowDialog() == DialogResult.OK)
                    {
                        // Stores the dialog's job at the same index, then saves and redraws as the
                        // cancel command does.
                        _queue.PrintJobs[queue_lst.SelectedIndices[0]] = pjp.PrintJobClass;
                        ActivePrint.Internals.Settings.Default.SaveQueueClass(_queue);
                        SetQueueList();
                    }
                    // Disposed after either result; an exception from the dialog skips this and
                    // goes to the handler below.
                    pjp.Dispose();
                }
            }
            catch (Exception e1)
            {
                ActivePrint.Helpers.ErrorHandler.ShowError(e1);
            }
        }
        private void Mnu_Close_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }
        #endregion



    }
}
