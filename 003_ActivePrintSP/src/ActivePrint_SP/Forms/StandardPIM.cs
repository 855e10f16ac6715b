/*
 * Shows every appointment, contact or task from a Pocket Outlook session in a one-column list,
 * chosen by the item type passed to the constructor. The constructor reads the matching collection
 * once, through one of three string properties, and adds one row per item in enumeration order.
 * The row's position is later used as an index back into the same session collection. "Print
 * Selected" turns that item into a print job and sends it through the classic transport. Enter
 * opens the item's own dialog. Failures on either path go to the shared error handler instead of
 * escaping the form.
 */
namespace ActivePrint_SP.Forms
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;
    using InTheHand.WindowsMobile.PocketOutlook;
    using ActivePrint_SP.POOM;
    using OpenNETCF.Windows.Forms;

    internal class StandardPIM : Form
    {
        /// <summary>
        /// Fixed at construction; picks which collection is listed, printed and opened, so all
        /// three switches on it must agree on the same case.
        /// </summary>
        private StandardPOOMItemTypes _type;
        #region Interface
        /// <summary>
        /// Read when the list is filled and again in the print and Enter handlers, which index its
        /// collections by list position, so those collections must still hold the same items in the
        /// same order.
        /// </summary>
        private InTheHand.WindowsMobile.PocketOutlook.OutlookSession _session = null;
        private System.Windows.Forms.MenuItem Mnu_PrintSelected;
        private System.Windows.Forms.MenuItem Mnu_Close;
        private System.Windows.Forms.ListView item_lst;
        private ImageList imageList1;
        private ColumnHeader columnHeader1;
        private MainMenu mainMenu1;
        #endregion

        public StandardPIM(OutlookSession session, StandardPOOMItemTypes type)
        {
            this._type = type;

            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            this._session = session;

            // Closing handler is attached here after the designer code has run; it currently takes
            // no action.
            this.Closing += new CancelEventHandler(StandardPIM_Closing);

            //
            // Fill the list box
            //
            ListViewItem newitem;

            //
            // Can be additonal types of stuff too
            //
            switch (this._type)
            {
                // Each case adds exactly one icon to the empty image list, so every row uses
                // ImageIndex 0.
                case StandardPOOMItemTypes.Appointments:
                    this.imageList1.Images.Add(ActivePrint_SP.Properties.Resources.appointment16);
                    // Appends to the "ActivePrint - " prefix set in InitializeComponent, giving
                    // e.g. "ActivePrint - Appointments".
                    this.Text += "Appointments";
                    // The property enumerates the session collection on each read, so rows land in
                    // collection order, and row N corresponds to Items[N].
                    foreach (string item in this.AppointmentStrings)
                    {
                        newitem = new ListViewItem(item);
                        newitem.ImageIndex = 0;
                        item_lst.Items.Add(newitem);
                    }
                    break;
                case StandardPOOMItemTypes.Contacts:
                    this.imageList1.Images.Add(ActivePrint_SP.Properties.Resources.contact16);
                    this.Text += "Contacts";
                    foreach (string item in this.ContactStrings)
                    {
                        newitem = new ListViewItem(item);
                        newitem.ImageIndex = 0;
                        item_lst.Items.Add(newitem);
                    }
                    break;
                case StandardPOOMItemTypes.Tasks:
                    this.imageList1.Images.Add(ActivePrint_SP.Properties.Resources.task16);
                    this.Text += "Tasks";
                    foreach (string item in this.TaskStrings)
                    {
                        newitem = new ListViewItem(item);
                        newitem.ImageIndex = 0;
                        item_lst.Items.Add(newitem);
                    }
                    break;

                // Any other type adds no rows and no icon and leaves the title as the bare prefix;
                // printing and Enter then find no selection.
                default:
                    break;
            }

            //Push focus on to control behind 1st
            item_lst.Focus();

            //Set up some events
            item_lst.KeyDown += new KeyEventHandler(StandardPIM_KeyDown);
            // The Enter handler is attached to the list here as well as to the form in
            // InitializeComponent, so key presses from either one reach it.
            this.Resize += new EventHandler(StandardPIM_Resize);
        }

        /// <summary>
        /// Stretches the list over the whole client area on every resize, so it tracks the form
        /// instead of keeping its designer size.
        /// </summary>
        private void StandardPIM_Resize(object sender, EventArgs e)
        {
            //Resize the screen
            item_lst.Left = 0;
            item_lst.Top = 0;
            item_lst.Size = this.ClientSize;
            // Keeps the single column 5 pixels narrower than the list; for a 176-pixel-wide client
            // area the column becomes 171.
            columnHeader1.Width = item_lst.Width - 5;
            item_lst.Update();
        }

        private void StandardPIM_Closing(object sender, CancelEventArgs e)
        {
        }

        #region Interface stuff
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates every control the constructor touches, so it must run before the list is filled
        /// or the title is extended.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.Mnu_PrintSelected = new System.Windows.Forms.MenuItem();
            this.Mnu_Close = new System.Windows.Forms.MenuItem();
            this.item_lst = new System.Windows.Forms.ListView();
            this.imageList1 = new System.Windows.Forms.ImageList();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.Mnu_PrintSelected);
            this.mainMenu1.MenuItems.Add(this.Mnu_Close);
            // 
            // Mnu_PrintSelected
            // 
            this.Mnu_PrintSelected.Text = "Print Selected";
            this.Mnu_PrintSelected.Click += new System.EventHandler(this.Mnu_PrintSelected_Click);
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
            this.item_lst.Size = new System.Drawing.Size(176, 180);
            this.item_lst.View = System.Windows.Forms.View.Details;
            // 
            // imageList1
            // 
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "";
            this.columnHeader1.Width = 160;
            // 
            // StandardPIM
            // 
            this.ClientSize = new System.Drawing.Size(176, 180);
            this.Controls.Add(this.item_lst);
            this.Menu = this.mainMenu1;
            this.Text = "ActivePrint - ";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.StandardPIM_KeyDown);

        }
        #endregion

        #region Pocket Outlook

        ///
        ///  Returns an array of strings that are listed as appointments in the outlook directory.
        ///
        private string[] AppointmentStrings
        {
            // Builds a fresh array on each read by walking the whole appointment collection; an
            // empty collection yields an empty array.
            get
            {
                ArrayList strings = new ArrayList();

                //
                // walk the list of items in the directory and build 
                // our drop down list of items
                //
                foreach (Appointment item in _session.Appointments.Items)
                {
                    using (StringWriter strWrite = new StringWriter())
                    {
                        // Produces "Subject - Date:" followed by the start date in the current
                        // culture's short date format, e.g. "Lunch - Date:" plus that date.
                        strWrite.Write("{0} - Date:{1}", item.Subject, item.Start.ToShortDateString());
                        strWrite.Flush();
                        strings.Add(strWrite.GetStringBuilder().ToString());
                    }
                }

                // Typed ToArray is needed because ArrayList holds objects; the cast would fail
                // without the string element type.
                return (string[])strings.ToArray(typeof(string));
            }
        }

        ///
        ///  Returns an array of strings that are listed as contacts in the outlook directory.
        ///
        private string[] ContactStrings
        {
            get
            {
                ArrayList strings = new ArrayList();

                //
                // walk the list of items in the directory and build 
                // our drop down list of items
                //
                foreach (Contact item in _session.Contacts.Items)
                {
                    // The FileAs value is added unchanged, with no formatting, so the row shows
                    // exactly that text.
                    strings.Add(item.FileAs);
                }

                return (string[])strings.ToArray(typeof(string));
            }
        }

        ///
        ///  Returns an array of strings that are listed as tasks in the outlook directory.
        ///
        private string[] TaskStrings
        {
            get
            {
                ArrayList strings = new ArrayList();

                //
                // walk the list of items in the directory and build 
                // our drop down list of items
                //
                foreach (Task item in _session.Tasks.Items)
                {
                    using (StringWriter strWrite = new StringWriter())
                    {
                        // Same pattern as appointments but uses the due date, giving "Subject -
                        // Due:" plus the short date.
                        strWrite.Write("{0} - Due:{1}", item.Subject, item.DueDate.ToShortDateString());
                        strWrite.Flush();
                        strings.Add(strWrite.GetStringBuilder().ToString());
                    }
                }

                return (string[])strings.ToArray(typeof(string));
            }
        }
        #endregion

        #region Button Handlers
        /// <summary>
        /// Prints only the first selected row, sending the item at that position in the session
        /// collection. With no selection it does nothing and shows no message.
        /// </summary>
        private void PrintSelected()
        {
            try
            {
                switch (_type)
                {
                    case StandardPOOMItemTypes.Appointments:
                        //Get the ping item based on the text list entry
                        if (this.item_lst.SelectedIndices.Count > 0)
                        {
                            // Poom2Html builds the print job from the session and the row index,
                            // and SendOneFile hands it to the classic transport. The success box
                            // is reached only if neither call throws.
                            ActivePrint_SP.Transports.Classic.ClassicTransport.Default.SendOneFile(
                                ActivePrint_SP.POOM.Poom2Html.AppointmentPrintJob(
                                    _session,
                                    this.item_lst.SelectedIndices[0]));
                            MessageBox.Show(
                                "Appointment successfully queued for printing in ActivePrint.",
                                "Success",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Asterisk,
                                MessageBoxDefaultButton.Button1);
                        }
                        // Each case leaves the switch without a message when nothing is selected.
                        break;
                    case StandardPOOMItemTypes.Contacts:
                        //Get the ping item based on the text list entry
                        if (this.item_lst.SelectedIndices.Count > 0)
                        {
                            ActivePrint_SP.Transports.Classic.ClassicTransport.Default.SendOneFile(
                                ActivePrint_SP.POOM.Poom2Html.ContactPrintJob(
                                    _session,
                                    this.item_lst.SelectedIndices[0]));
                            MessageBox.Show(
                                "Contact successfully queued for printing in ActivePrint.",
                                "Success",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Asterisk,
                                MessageBoxDefaultButton.Button1);
                        }
                        break;
                    case StandardPOOMItemTypes.Tasks:
                        //Get the ping item based on the text list entry
                        if (this.item_lst.SelectedIndices.Count > 0)
                        {
                            ActivePrint_SP.Transports.Classic.ClassicTransport.Default.SendOneFile(
                                ActivePrint_SP.POOM.Poom2Html.TaskPrintJob(
                                    _session,
                                    this.item_lst.SelectedIndices[0]));
                            MessageBox.Show(
                                "Task successfully queued for printing in ActivePrint.",
                                "Success",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Asterisk,
                                MessageBoxDefaultButton.Button1);
                        }
                        break;

                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                // The error handler shows a message box with the exception details and appends the
                // same text to errorfile.html in the startup folder.
                Helpers.ErrorHandler.ShowError(ex);
            }
        }

        /// <summary>
        /// Closes the form; the Closing handler runs as part of this.
        /// </summary>
        private void Mnu_Close_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void Mnu_PrintSelected_Click(object sender, EventArgs e)
        {
            PrintSelected();
        }
        #endregion

        /// <summary>
        /// Of all the listed keys, only Enter acts; every other case, and the default, returns
        /// without doing anything.
        /// </summary>
        private void StandardPIM_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.D0:
                    break;
                case Keys.D1:
                    break;
                case Keys.D2:
                    break;
                case Keys.D3:
                    break;
                case Keys.D4:
                    break;
                case Keys.D5:
                    break;
                case Keys.D6:
                    break;
                case Keys.D7:
                    break;
                case Keys.D8:
                    break;
                case Keys.D9:
                    break;
                case Keys.A:
                    break;
                case Keys.B:
                    break;
                case Keys.C:
                    break;
                case Keys.D:
                    break;
                case Keys.E:
                    break;
                case Keys.F:
                    break;
                case Keys.G:
                    break;
                case Keys.H:
                    break;
                case Keys.I:
                    break;
                case Keys.J:
                    break;
                case Keys.K:
                    break;
                case Keys.L:
                    break;
                case Keys.M:
                    break;
                case Keys.N:
                    break;
                case Keys.O:
                    break;
                case Keys.P:
                    break;
                case Keys.Q:
                    break;
                case Keys.R:
                    break;
                case Keys.S:
                    break;
                case Keys.T:
                    break;
                case Keys.U:
                    break;
                case Keys.V:
                    break;
                case Keys.W:
                    break;
                case Keys.X:
                    break;
                case Keys.Y:
                    break;
                case Keys.Z:
                    break;
                case Keys.Enter:
                    //Get the ping item based on the text list entry
                    try
                    {
                        // Without a selection, Enter is ignored.
                        if (this.item_lst.SelectedIndices.Count > 0)
                        {
                            //Which list are we viewing?
                            switch (_type)
                            {
                                case StandardPOOMItemTypes.Appointments:
                                    // Relies on the row index matching the collection position, as
                                    // set up when the list was filled.
                                    InTheHand.WindowsMobile.PocketOutlook.Appointment app =
                                        this._session.Appointments.Items[this.item_lst.SelectedIndices[0]];
                                    // Opens the item in its own Pocket Outlook dialog, which
                                    // blocks until that dialog is dismissed.
                                    app.ShowDialog();
                                    break;
                                case StandardPOOMItemTypes.Contacts:
                                    InTheHand.WindowsMobile.PocketOutlook.Contact con =
                                        this._session.Contacts.Items[this.item_lst.SelectedIndices[0]];
                                    con.ShowDialog();
                                    break;
                                case StandardPOOMItemTypes.Tasks:
                                    InTheHand.WindowsMobile.PocketOutlook.Task task =
                                        this._session.Tasks.Items[this.item_lst.SelectedIndices[0]];
                                    task.ShowDialog();
                                    break;

                                default:
                                    break;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Covers failures from indexing the collection or showing the item's
                        // dialog.
                        Helpers.ErrorHandler.ShowError(ex);
                    }
                    break;
                case Keys.Left:
                    break;
                case Keys.Up:
                    break;
                case Keys.Right:
                    break;
                case Keys.Down:
                    break;
                case Keys.PageUp:
                    break;
                case Keys.PageDown:
                    break;
                case Keys.ControlKey:
                    break;
                case Keys.Home:
                    break;
                case Keys.Insert:
                    break;


                case Keys.Delete:
                    break;
                case Keys.F1:
                    break;
                case Keys.F2:
                    break;
                case Keys.F3:
                    break;
                case Keys.F4:
                    break;
                case Keys.F5:
                    break;
                case Keys.F6:
                    break;
                case Keys.F7:
                    break;
                case Keys.F8:
                    break;
                case Keys.F9:
                    break;
                case Keys.F10:
                    break;
                case Keys.F11:
                    break;
                case Keys.F12:
                    break;
                case Keys.Tab:
                    break;
                case Keys.OemClear:
                    break;
                default:
                    break;
            }
        }
    }
}
