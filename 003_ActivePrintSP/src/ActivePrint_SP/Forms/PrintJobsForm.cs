/*
 * Shows the saved print queue as a one-column list of document names with icons, and lets the user
 * cancel a job or edit its properties. The constructor reads the queue object from the settings
 * and keeps it in _queue. Every change goes through the same three steps: update _queue.PrintJobs,
 * save it with SaveQueueClass, then rebuild the list with SetQueueList. Because the list is
 * rebuilt in queue order, a selected row index is used directly as an index into PrintJobs.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ActivePrint_SP.Forms
{
    class PrintJobsForm : System.Windows.Forms.Form
    {
        private MenuItem Mnu_Close;
        private MenuItem menuItem1;
        private MenuItem Mnu_Cancel;
        private ListView queue_lst;
        private ColumnHeader columnHeader1;
        private ImageList imageList1;
        private MenuItem menuItem2;
        private MenuItem Mnu_Properties;
        private MainMenu mainMenu1;

        /// <summary>
        /// Queue shown and edited by this form; its PrintJobs entries are removed or replaced here
        /// and then saved back through the settings.
        /// </summary>
        ActivePrintCore.PrintQueueClass _queue = null;

        #region Public Methods

        public PrintJobsForm()
        {
            this.InitializeComponent();

            _queue = Internals.Settings.Default.PrintQueueClass;
            // Images are added in a fixed order, so each one's index in imageList1 is its position
            // in this sequence, from 0 for the blank icon up to 10; any image index a list item
            // carries selects by that order.
            this.imageList1.Images.Add(Properties.Resources.blankicon);
            this.imageList1.Images.Add(Properties.Resources.bmp);
            this.imageList1.Images.Add(Properties.Resources.word16);
            this.imageList1.Images.Add(Properties.Resources.gif);
            this.imageList1.Images.Add(Properties.Resources.html);
            this.imageList1.Images.Add(Properties.Resources.jpeg);
            this.imageList1.Images.Add(Properties.Resources.powerpoint16);
            this.imageList1.Images.Add(Properties.Resources.notes16);
            this.imageList1.Images.Add(Properties.Resources.excel16);
            this.imageList1.Images.Add(Properties.Resources.appointment16);
            this.imageList1.Images.Add(Properties.Resources.contact16);
            this.queue_lst.SmallImageList = this.imageList1;

            SetQueueList();

            // The key handler is attached to the list as well as to the form, so Enter is seen
            // while the list, which takes focus on the next line, has focus.
            this.queue_lst.KeyDown += new KeyEventHandler(PrintJobsForm_KeyDown);
            this.Resize += new EventHandler(PrintJobsForm_Resize);
            this.queue_lst.Focus();
        }

        /// <summary>
        /// Makes the list fill the client area and makes the single column 5 pixels narrower than
        /// the list; for example, a 176-pixel-wide list gets a 171-pixel column.
        /// </summary>
        private void PrintJobsForm_Resize(object sender, EventArgs e)
        {
            this.queue_lst.Left = 0;
            this.queue_lst.Top = 0;
            this.queue_lst.ClientSize = this.ClientSize;
            this.columnHeader1.Width = this.queue_lst.Width - 5;
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        #endregion


        #region Windows Mobile Form Designer Methods
        private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.Mnu_Close = new System.Windows.Forms.MenuItem();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.Mnu_Cancel = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.Mnu_Properties = new System.Windows.Forms.MenuItem();
            this.queue_lst = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.imageList1 = new System.Windows.Forms.ImageList();
            this.mainMenu1.MenuItems.Add(this.Mnu_Close);
            this.mainMenu1.MenuItems.Add(this.menuItem1);
            // 
            // Mnu_Close
            // 
            this.Mnu_Close.Text = "Close";
            this.Mnu_Close.Click += new System.EventHandler(this.Mnu_Close_Click);
            // 
            // menuItem1
            // 
            this.menuItem1.Enabled = false;
            this.menuItem1.MenuItems.Add(this.Mnu_Cancel);
            this.menuItem1.MenuItems.Add(this.menuItem2);
            this.menuItem1.MenuItems.Add(this.Mnu_Properties);
            this.menuItem1.Text = "Print Job";
            // 
            // Mnu_Cancel
            // 
            this.Mnu_Cancel.Text = "Cancel Job";
            this.Mnu_Cancel.Click += new System.EventHandler(this.Mnu_Cancel_Click);
            // 
            // menuItem2
            // 
            this.menuItem2.Text = "-";
            // 
            // Mnu_Properties
            // 
            this.Mnu_Properties.Text = "Properties";
            this.Mnu_Properties.Click += new System.EventHandler(this.Mnu_Properties_Click);
            // 
            // queue_lst
            // 
            this.queue_lst.Columns.Add(this.columnHeader1);
            this.queue_lst.FullRowSelect = true;
            this.queue_lst.Location = new System.Drawing.Point(0, 0);
            this.queue_lst.Size = new System.Drawing.Size(176, 180);
            this.queue_lst.View = System.Windows.Forms.View.Details;
            this.queue_lst.SelectedIndexChanged += new System.EventHandler(this.queue_lst_SelectedIndexChanged);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Document Name";
            this.columnHeader1.Width = 157;
            // 
            // imageList1
            // 
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            // 
            // PrintJobsForm
            // 
            this.ClientSize = new System.Drawing.Size(176, 180);
            this.Controls.Add(this.queue_lst);
            this.Menu = this.mainMenu1;
            this.Text = "ActivePrint - Print Jobs";
            this.KeyDown += new KeyEventHandler(PrintJobsForm_KeyDown);

        }
        #endregion

        #region Private/Internal Methods

        /// <summary>
        /// Clears the list and adds each job's ListViewItem in PrintJobs order, so row i stands for
        /// PrintJobs[i]; any exception is caught and shown through ErrorHandler.
        /// </summary>
        void SetQueueList()
        {
            try
            {
                this.queue_lst.Items.Clear();

                foreach (ActivePrintCore.PrintQueueClass.PrintJobClass queueItem in _queue.PrintJobs)
                {
                    this.queue_lst.Items.Add(queueItem.ListViewItem);
                }
            }

            catch (Exception ex)
            {
                Helpers.ErrorHandler.ShowError(ex);
            }
        }
        private void Mnu_Close_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void Mnu_Cancel_Click(object sender, EventArgs e)
        {
            try
            {

                // Only the first selected index is used; with nothing selected the click does
                // nothing.
                if (this.queue_lst.SelectedIndices.Count > 0)
                {

                    // Button2 makes No the default answer, so cancelling a job needs an explicit
                    // Yes.
                    if (MessageBox.Show("Are you sure you want to cancel the selected print job?", "Cancel Print Job?",
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                    {
                        // Remove, save and rebuild must stay in this order: the save writes the
                        // shortened queue, and the rebuild lines the row indices up again with the
                        // new PrintJobs positions.
                        _queue.PrintJobs.RemoveAt(this.queue_lst.SelectedIndices[0]);

                        Internals.Settings.Default.SaveQueueClass(_queue);

                        SetQueueList();

                    }

                }

            }

            catch (Exception ex)
            {
                Helpers.ErrorHandler.ShowError(ex);
            }


        }

        /// <summary>
        /// The Print Job submenu holding Cancel and Properties starts disabled and follows the
        /// selection, so its items can be reached only while a row is selected.
        /// </summary>
        private void queue_lst_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.queue_lst.SelectedIndices.Count == 0)
            {
                this.menuItem1.Enabled = false;
                return;
            }
            this.menuItem1.Enabled = true;
        }

        private void Mnu_Properties_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.queue_lst.SelectedIndices.Count > 0)
                {
                    // The dialog is built from the job at the selected row, read through the
                    // settings' queue; the same row index is then used to write the result into
                    // _queue.
                    PrintJobProperties jobProp = new PrintJobProperties(Internals.Settings.Default.PrintQueueClass.PrintJobs[this.queue_lst.SelectedIndices[0]]);

                    // Only OK replaces the job and saves it, as in the Enter key handler below;
                    // Cancel leaves the queue as it was.
                    if (jobProp.ShowDialog() == DialogResult.OK)
                    {
                        _queue.PrintJobs[this.queue_lst.SelectedIndices[0]] = jobProp.PrintJobClass;

                        Internals.Settings.Default.SaveQueueClass(_queue);

                        SetQueueList();
                    }

                }
            }

            catch (Exception ex)
            {
                Helpers.ErrorHandler.ShowError(ex);
            }

        }
        #endregion

        /// <summary>
        /// Enter opens the same properties dialog as the Properties menu item; other keys are
        /// ignored.
        /// </summary>
        private void PrintJobsForm_KeyDown(object sender, KeyEventArgs e)
        {

            if (e.KeyCode == Keys.Enter)
            {
                try
                {
                    if (this.queue_lst.SelectedIndices.Count > 0)
                    {
                        PrintJobProperties jobProp = new PrintJobProperties(Internals.Settings.Default.PrintQueueClass.PrintJobs[this.queue_lst.SelectedIndices[0]]);

                        if (jobProp.ShowDialog() == DialogResult.OK)
                        {
                            // The wait cursor is reset when these steps succeed, and by the
                            // catch block when they throw.
                            Cursor.Current = Cursors.WaitCursor;
                            _queue.PrintJobs[this.queue_lst.SelectedIndices[0]] = jobProp.PrintJobClass;

                            Internals.Settings.Default.SaveQueueClass(_queue);

                            SetQueueList();
                            Cursor.Current = Cursors.Default;
                        }
                    }
                }

                catch (Exception ex) { Cursor.Current = Cursors.Default; Helpers.ErrorHandler.ShowError(ex); }


            }


        }



    }
}
