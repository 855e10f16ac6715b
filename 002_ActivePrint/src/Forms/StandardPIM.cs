/*
 * Lists one kind of Outlook item (appointments, contacts or tasks) from a given OutlookSession and
 * lets the user view or print the selected entry. The constructor picks the kind, loads a single
 * icon into the image list, adds the kind to the title and fills the list from one of three string
 * properties that walk the session's collection. Rows are added in collection order, so a list
 * index is also the index into the session collection. The view and print handlers rely on this.
 * Printing turns the item into a job through Poom2Html and queues it with ClassicTransport.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using ActivePrint.POOM;
using ActivePrint.Transports.Network;
using ActivePrint.Transports.Classic;
using InTheHand.WindowsMobile.PocketOutlook;
using ActivePrint.Helpers;

namespace ActivePrint.Forms
{
    internal class StandardPIM : Form
    {
        /// <summary>
        /// Chosen once in the constructor and branched on by every switch in the form; a value
        /// outside the three cases leaves the list empty and makes view and print do nothing.
        /// </summary>
        private StandardPOOMItemTypes _type;
        private System.Windows.Forms.ListView item_lst;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ContextMenu List_ContextMenu;
        private System.Windows.Forms.MenuItem CtxMnu_View;
        private System.Windows.Forms.MenuItem menuItem2;
        private System.Windows.Forms.MenuItem CtxMnu_Print;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.MenuItem Mnu_Close;
        private System.Windows.Forms.MenuItem Mnu_PrintSelected;
        /// <summary>
        /// Read by the string properties and both handlers; the session is supplied by the caller.
        /// </summary>
        private OutlookSession _session = null;
        public StandardPIM(OutlookSession session, StandardPOOMItemTypes type)
        {
            this._type = type;
            // Must run before the switch: it creates the list and image list and sets the title to
            // "ActivePrint - ", to which the kind's name is appended, e.g. "ActivePrint - Tasks".
            InitializeComponent();
            // Must be assigned before the switch, because the string properties reach the
            // collections through it.
            this._session = session;
            this.Closing += new System.ComponentModel.CancelEventHandler(StandardPIM_Closing);

            ListViewItem newitem;
            switch (_type)
            {
                case StandardPOOMItemTypes.Appointments:
                    this.imageList1.Images.Add(Properties.Resources.appointment16);
                    this.Text += "Appointments";
                    foreach (string s in AppointmentStrings)
                    {
                        newitem = new ListViewItem(s);
                        // Each kind adds exactly one image, so index 0 is always that kind's icon.
                        newitem.ImageIndex = 0;
                        item_lst.Items.Add(newitem);
                    }
                    break;
                case StandardPOOMItemTypes.Contacts:
                    this.imageList1.Images.Add(Properties.Resources.contact16);
                    this.Text += "Contacts";
                    foreach (string s in ContactStrings)
                    {
                        newitem = new ListViewItem(s);
                        newitem.ImageIndex = 0;
                        item_lst.Items.Add(newitem);
                    }
                    break;
                case StandardPOOMItemTypes.Tasks:
                    this.imageList1.Images.Add(Properties.Resources.task16);
                    this.Text += "Tasks";
                    foreach (string s in TaskStrings)
                    {
                        newitem = new ListViewItem(s);
                        newitem.ImageIndex = 0;
                        item_lst.Items.Add(newitem);
                    }
                    break;
            }
            this.item_lst.ContextMenu = this.List_ContextMenu;
            this.Resize += new EventHandler(StandardPIM_Resize);
        }

        /// <summary>
        /// Keeps the list filling the whole client area after every resize.
        /// </summary>
        private void StandardPIM_Resize(object sender, EventArgs e)
        {
            this.item_lst.Left = 0;
            this.item_lst.Top = 0;
            this.item_lst.Size = this.ClientSize;
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.Mnu_Close = new System.Windows.Forms.MenuItem();
            this.item_lst = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.imageList1 = new System.Windows.Forms.ImageList();
            this.List_ContextMenu = new System.Windows.Forms.ContextMenu();
            this.CtxMnu_View = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.CtxMnu_Print = new System.Windows.Forms.MenuItem();
            this.Mnu_PrintSelected = new System.Windows.Forms.MenuItem();
            this.mainMenu1.MenuItems.Add(Mnu_PrintSelected);
            this.mainMenu1.MenuItems.Add(Mnu_Close);
            // 
            // Mnu_Close
            // 
            this.Mnu_Close.Text = "Close";
            this.Mnu_Close.Click += new System.EventHandler(this.Mnu_Close_Click);
            // 
            // item_lst
            // 
            this.item_lst.Columns.Add(this.columnHeader1);
            this.item_lst.Location = new System.Drawing.Point(0, 0);
            this.item_lst.Size = new System.Drawing.Size(240, 188);
            this.item_lst.SmallImageList = this.imageList1;
            this.item_lst.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "";
            this.columnHeader1.Width = 219;
            // 
            // imageList1
            // 
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            // 
            // List_ContextMenu
            // 
            this.List_ContextMenu.MenuItems.Add(this.CtxMnu_View);
            this.List_ContextMenu.MenuItems.Add(this.menuItem2);
            this.List_ContextMenu.MenuItems.Add(this.CtxMnu_Print);
            // 
            // CtxMnu_View
            // 
            this.CtxMnu_View.Text = "View...";
            this.CtxMnu_View.Click += new System.EventHandler(this.CtxMnu_View_Click);
            // 
            // menuItem2
            // 
            this.menuItem2.Text = "-";
            // 
            // CtxMnu_Print
            // 
            this.CtxMnu_Print.Text = "Print";
            this.CtxMnu_Print.Click += new System.EventHandler(this.CtxMnu_Print_Click);
            //             
            // Mnu_PrintSelected
            // 
            this.Mnu_PrintSelected.Text = "Print Selected";
            this.Mnu_PrintSelected.Click += new EventHandler(Mnu_PrintSelected_Click);
            // 
            // StandardPIM
            // 
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.item_lst);
            this.Menu = this.mainMenu1;
            this.MinimizeBox = false;
            this.Text = "ActivePrint - ";
            this.Load += new System.EventHandler(this.StandardPIM_Load);
        }

        #endregion

        private MainMenu mainMenu1;

        private void StandardPIM_Load(object sender, EventArgs e)
        {

        }

        private void StandardPIM_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }

        #region Escapable Properties

        /// <summary>
        /// Formats each appointment as its subject, " - Date:" and its start date in the current
        /// culture's short form; a new array is built on every read.
        /// </summary>
        private string[] AppointmentStrings
        {
            get
            {
                System.Collections.ArrayList returnArray = new System.Collections.ArrayList();
                PimItemCollection apptColl = _session.Appointments.Items;
                foreach (Appointment appt in apptColl)
                {
                    using (System.IO.StringWriter writer = new System.IO.StringWriter())
                    {
                        writer.Write("{0} - Date:{1}", appt.Subject, appt.Start.ToShortDateString());
                        writer.Flush();
                        returnArray.Add(writer.GetStringBuilder().ToString());
                    }
                }
                return (string[])returnArray.ToArray(typeof(string));
            }
        }

        /// <summary>
        /// Uses each contact's FileAs text unchanged, one entry per contact in collection order.
        /// </summary>
        private string[] ContactStrings
        {
            get
            {
                System.Collections.ArrayList returnArray = new System.Collections.ArrayList();
                PimItemCollection contacts = _session.Contacts.Items;
                foreach (Contact contact in contacts)
                {
                    returnArray.Add(contact.FileAs);
                }
                return (string[])returnArray.ToArray(typeof(string));
            }
        }

        /// <summary>
        /// Same shape as AppointmentStrings, but with " - Due:" and the task's due date.
        /// </summary>
        private string[] TaskStrings
        {
            get
            {
                System.Collections.ArrayList returnArray = new System.Collections.ArrayList();
                PimItemCollection tasks = _session.Tasks.Items;
                foreach (Task task in tasks)
                {
                    using (System.IO.StringWriter writer = new System.IO.StringWriter())
                    {
                        writer.Write("{0} - Due:{1}", task.Subject, task.DueDate.ToShortDateString());
                        writer.Flush();
                        returnArray.Add(writer.GetStringBuilder().ToString());
                    }
                }
                return (string[])returnArray.ToArray(typeof(string));
            }
        }
        #endregion

        /// <summary>
        /// Only the first selected row is used, and nothing happens with no selection. The row
        /// index maps straight to the collection item, which opens in its own modal dialog.
        /// </summary>
        private void CtxMnu_View_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.item_lst.SelectedIndices.Count > 0)
                {
                    switch (_type)
                    {
                        case StandardPOOMItemTypes.Appointments:
                            this._session.Appointments.Items[this.item_lst.SelectedIndices[0]].ShowDialog();
                            break;
                        case StandardPOOMItemTypes.Contacts:
                            this._session.Contacts.Items[this.item_lst.SelectedIndices[0]].ShowDialog();
                            break;
                        case StandardPOOMItemTypes.Tasks:
                            this._session.Tasks.Items[this.item_lst.SelectedIndices[0]].ShowDialog();
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorHandler.ShowError(ex);
            }
        }

        /// <summary>
        /// Shared by the context-menu Print and the main-menu Print Selected commands. Only the
        /// first selected row is printed: Poom2Html builds the job from the session and that index,
        /// and ClassicTransport queues it.
        /// </summary>
        private void PrintSelected()
        {
            try
            {
                if (this.item_lst.SelectedIndices.Count > 0)
                {
                    switch (_type)
                    {
                        case StandardPOOMItemTypes.Appointments:
                            ClassicTransport.Default.SendOneFile(Poom2Html.AppointmentPrintJob(this._session, this.item_lst.SelectedIndices[0]));
                            // Reached only if building and queuing did not throw; an exception
                            // skips the success message and goes to ErrorHandler.
                            MessageBox.Show("Appointment successfully queued for printing in ActivePrint.", "Success", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                            break;
                        case StandardPOOMItemTypes.Contacts:
                            ClassicTransport.Default.SendOneFile(Poom2Html.ContactPrintJob(this._session, this.item_lst.SelectedIndices[0]));
                            MessageBox.Show("Contact successfully queued for printing in ActivePrint.", "Success", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                            break;
                        case StandardPOOMItemTypes.Tasks:
                            ClassicTransport.Default.SendOneFile(Poom2Html.TaskPrintJob(this._session, this.item_lst.SelectedIndices[0]));
                            MessageBox.Show("Task successfully queued for printing in ActivePrint.", "Success", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorHandler.ShowError(ex);
            }
        }

        private void CtxMnu_Print_Click(object sender, EventArgs e)
        {
            PrintSelected();
        }
        private void Mnu_Close_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void Mnu_PrintSelected_Click(object sender, EventArgs e)
        {
            PrintSelected();
        }
    }
}
