/*
 * Lists the messages of one email or SMS folder in a single-column list and lets the user preview
 * or print the selected one. The constructor stores the account and folder names, then fills the
 * list once from SubjectLinesInCurrentAccount, which reads the folder through the Outlook session.
 * Later lookups turn the selected row index back into a message by indexing the same folder again,
 * so row order must match the order in which the folder was enumerated. Enter opens a
 * MessageViewer built from CurrentMessagePreviewTitle and CurrentMessagePreview. Print Selected
 * hands the message to the classic transport as a print job.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Collections;
using InTheHand.WindowsMobile.PocketOutlook;
using System.IO;

namespace ActivePrint_SP.Forms
{
    /// <summary>
    /// Form for messages in particular folder
    /// </summary>
    internal class EmailFolderForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Account name chosen by the caller; compared with the SMS account name, and otherwise
        /// used as the key into EmailAccounts.
        /// </summary>
        private StringBuilder _service;
        /// <summary>
        /// Folder name; matched against the names of the standard SMS folders, or used as the key
        /// into Folders.
        /// </summary>
        private StringBuilder _folder;
        /// <summary>
        /// Session that every lookup in this form goes through; the form only reads from it.
        /// </summary>
        private OutlookSession _session = null;
        private ListView message_lst;
        private ImageList imageList1;
        private ColumnHeader columnHeader1;
        private MenuItem Mnu_PrintSelected;
        private MenuItem Mnu_Close;
        private MainMenu mainMenu1;

        /// <summary>
        /// Construct the form
        /// </summary>
        /// <param name="session">Outlook session</param>
        /// <param name="service">Email service name</param>
        /// <param name="folder">Email folder name</param>
        public EmailFolderForm(OutlookSession session,
            string service, string folder)
        {
            // The controls must exist before the list below is filled and the handlers are
            // attached.
            this.InitializeComponent();

            _service = new StringBuilder(service);
            _folder = new StringBuilder(folder);
            _session = session;

            message_lst.Items.Clear();
            // Each subject line becomes one row with the single icon at index 0, so row i stands
            // for the i-th message of the folder as it was enumerated.
            foreach (string subject in this.SubjectLinesInCurrentAccount)
            {
                ListViewItem messageItem = new ListViewItem(subject);
                messageItem.ImageIndex = 0;
                message_lst.Items.Add(messageItem);
            }

            message_lst.Focus();

            // The same key handler is also attached to the form in InitializeComponent, so Enter
            // is handled whether the list or the form receives the key.
            this.message_lst.KeyDown += new KeyEventHandler(emailFolderForm_KeyDown);
            this.Resize += new EventHandler(EmailFolderForm_Resize);
        }
        /// <summary>
        /// Resize form
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event data</param>
        void EmailFolderForm_Resize(object sender, EventArgs e)
        {
            message_lst.Left = 0;
            message_lst.Top = 0;
            // Stretches the list over the whole client area. The column is kept 5 pixels narrower
            // than the list, so a 176-pixel list gives a 171-pixel column.
            message_lst.Size = this.ClientSize;
            message_lst.Update();
            columnHeader1.Width = message_lst.Width - 5;
        }
        protected override void Dispose(bool disposing)
        {            
            base.Dispose(disposing);
        }
        #region Windows Forms Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ActivePrint_SP.Forms.EmailFolderForm));
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.Mnu_PrintSelected = new System.Windows.Forms.MenuItem();
            this.Mnu_Close = new System.Windows.Forms.MenuItem();
            this.message_lst = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.imageList1 = new System.Windows.Forms.ImageList();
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
            // message_lst
            // 
            this.message_lst.Columns.Add(this.columnHeader1);
            this.message_lst.Location = new System.Drawing.Point(0, 0);
            this.message_lst.Size = new System.Drawing.Size(176, 180);
            this.message_lst.SmallImageList = this.imageList1;
            this.message_lst.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "";
            this.columnHeader1.Width = 162;
            // 
            // imageList1
            // 
            this.imageList1.Images.Clear();
            this.imageList1.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource"))));
            // 
            // EmailFolderForm
            // 
            this.ClientSize = new System.Drawing.Size(176, 180);
            this.Controls.Add(this.message_lst);
            this.Menu = this.mainMenu1;
            this.Text = "Email and SMS Messages";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.emailFolderForm_KeyDown);

        }
        #endregion

        /// <summary>
        /// True only when the device has an SMS account and its name equals the stored service
        /// name. A null SMS account gives false, so every lookup then goes through the email
        /// accounts.
        /// </summary>
        private bool SmsAccountSelected
        {
            get
            {
                if (_session.SmsAccount != null)
                {
                    if (_service.ToString() == _session.SmsAccount.Name)
                        return true;
                }

                return false;
            }
        }
        /// <summary>
        /// Builds one display line per message in the chosen folder. SMS rows show the body's first
        /// 15 characters in quotes plus the sender; email rows show the subject plus the sender.
        /// Any exception in the lookup returns an empty array, so the form opens with an empty list
        /// rather than failing.
        /// </summary>
        private string[] SubjectLinesInCurrentAccount
        {
            get
            {
                // The wait cursor covers the session reads and is restored in finally on every
                // path, including the empty-array path.
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                try
                {
                    ArrayList lst = new ArrayList();

                    if (this.SmsAccountSelected)
                    {
                        // The five standard SMS folders are matched by name first and enumerated
                        // through their own properties; any other name falls through to the
                        // Folders lookup by key.
                        if (_folder.ToString() == _session.SmsAccount.DeletedItems.Name)
                        {
                            foreach (SmsMessage txt in _session.SmsAccount.DeletedItems)
                            {
                                try
                                {
                                    // A body shorter than 15 characters makes Substring throw, and
                                    // the catch adds the whole body instead. For example, a body
                                    // of Hi yields the row "Hi" - From: followed by the sender.
                                    lst.Add("\"" + txt.Body.Substring(0, 15) + "\""
                                           + " - From:" + txt.From);
                                }
                                catch (Exception ex)
                                {
                                    ex.ToString();
                                    lst.Add("\"" + txt.Body + "\""
                                           + " - From:" + txt.From);
                                }
                            }
                        }
                        else if (_folder.ToString() == _session.SmsAccount.Drafts.Name)
                        {
                            foreach (SmsMessage txt in _session.SmsAccount.Drafts)
                            {
                                try
                                {
                                    lst.Add("\"" + txt.Body.Substring(0, 15) + "\""
                                           + " - From:" + txt.From);
                                }
                                catch (Exception ex)
                                {
                                    ex.ToString();
                                    lst.Add("\"" + txt.Body + "\""
                                          + " - From:" + txt.From);
                                }
                            }
                        }
                        else if (_folder.ToString() == _session.SmsAccount.Inbox.Name)
                        {
                            foreach (SmsMessage txt in _session.SmsAccount.Inbox)
                            {
                                try
                                {
                                    lst.Add("\"" + txt.Body.Substring(0, 15) + "\""
                                           + " - From:" + txt.From);
                                }
                                catch (Exception ex)
                                {
                                    ex.ToString();
                                    lst.Add("\"" + txt.Body + "\""
                                           + " - From:" + txt.From);
                                }
                            }
                        }
                        else if (_folder.ToString() == _session.SmsAccount.Outbox.Name)
                        {
                            foreach (SmsMessage txt in _session.SmsAccount.Outbox)
                            {
                                try
                                {
                                    lst.Add("\"" + txt.Body.Substring(0, 15) + "\""
                                           + " - From:" + txt.From);
                                }
                                catch (Exception ex)
                                {
                                    ex.ToString();
                                    lst.Add("\"" + txt.Body + "\""
                                           + " - From:" + txt.From);
                                }
                            }
                        }
                        else if (_folder.ToString() == _session.SmsAccount.SentItems.Name)
                        {
                            foreach (SmsMessage txt in _session.SmsAccount.SentItems)
                            {
                                try
                                {
                                    lst.Add("\"" + txt.Body.Substring(0, 15) + "\""
                                           + " - From:" + txt.From);
                                }
                                catch (Exception ex)
                                {
                                    ex.ToString();
                                    lst.Add("\"" + txt.Body + "\""
                                          + " - From:" + txt.From);
                                }
                            }
                        }
                        else
                        {
                            // Any exception raised by this lookup or the enumeration reaches the
                            // outer catch, which returns an empty array.
                            foreach (SmsMessage txt in _session.SmsAccount.Folders[_folder.ToString()])
                            {
                                try
                                {
                                    lst.Add("\"" + txt.Body.Substring(0, 15) + "\""
                                           + " - From:" + txt.From);
                                }
                                catch (Exception ex)
                                {
                                    ex.ToString();
                                    lst.Add("\"" + txt.Body + "\""
                                           + " - From:" + txt.From);
                                }
                            }
                        }
                    }
                    else
                    {
                        // Email accounts and their folders are both looked up by name; each row is
                        // the subject, " - From:", and the sender.
                        foreach (EmailMessage email in
                            _session.EmailAccounts[_service.ToString()].Folders[_folder.ToString()])
                        {
                            lst.Add(email.Subject + " - From:" + email.From);
                        }
                    }

                    // Passing typeof(string) makes ToArray produce a real string[], which the cast
                    // requires.
                    return (string[])lst.ToArray(typeof(string));
                }
                catch (Exception ex)
                {
                    ex.ToString();
                    return (string[])(new ArrayList().ToArray(typeof(string)));
                }
                finally
                {
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                }                
            }
        }
        /// <summary>
        /// Maps the selected row back to a message by indexing the folder with the row number. It
        /// picks the folder with the same name tests as SubjectLinesInCurrentAccount and returns
        /// null when nothing is selected. It does not test SmsAccountSelected, so callers use it
        /// only on the SMS path.
        /// </summary>
        private SmsMessage SelectedSmsMessage
        {
            get
            {
                if (message_lst.SelectedIndices.Count == 0)
                    return null;

                if (_folder.ToString() == _session.SmsAccount.DeletedItems.Name)
                    return _session.SmsAccount.DeletedItems[message_lst.SelectedIndices[0]];
                else if (_folder.ToString() == _session.SmsAccount.Drafts.Name)
                    return _session.SmsAccount.Drafts[message_lst.SelectedIndices[0]];
                else if (_folder.ToString() == _session.SmsAccount.Inbox.Name)
                    return _session.SmsAccount.Inbox[message_lst.SelectedIndices[0]];
                else if (_folder.ToString() == _session.SmsAccount.Outbox.Name)
                    return _session.SmsAccount.Outbox[message_lst.SelectedIndices[0]];
                else if (_folder.ToString() == _session.SmsAccount.SentItems.Name)
                    return _session.SmsAccount.SentItems[message_lst.SelectedIndices[0]];
                else
                    return _session.SmsAccount.Folders[_folder.ToString()][message_lst.SelectedIndices[0]];
            }
        }
        /// <summary>
        /// The same row-to-message mapping for email folders. Only the first selected index is
        /// used.
        /// </summary>
        private EmailMessage SelectedEmailMessage
        {
            get
            {
                if (message_lst.SelectedIndices.Count == 0)
                    return null;

                return _session.EmailAccounts[_service.ToString()]
                    .Folders[_folder.ToString()][message_lst.SelectedIndices[0]];
            }
        }
        /// <summary>
        /// Rebuilds the selected row's text to serve as the viewer's title, with the same
        /// 15-character rule for SMS bodies. Each use of SelectedSmsMessage looks the message up
        /// again. It is called only after a row has been confirmed as selected.
        /// </summary>
        private string CurrentMessagePreviewTitle
        {
            get
            {
                if (this.SmsAccountSelected)
                {
                    try
                    {
                        return "\"" + this.SelectedSmsMessage.Body.Substring(0, 15) + "\""
                                + " - From:" + this.SelectedSmsMessage.From;
                    }
                    catch (Exception ex)
                    {
                        ex.ToString();
                        return "\"" + this.SelectedSmsMessage.Body + "\""
                                    + " - From:" + this.SelectedSmsMessage.From;
                    }
                }
                else
                {
                    return this.SelectedEmailMessage.Subject + " - From:" + this.SelectedEmailMessage.From;
                }
            }
        }
        /// <summary>
        /// Preview text made of header lines, a dashed separator, and then the body. A null sender,
        /// subject or body leaves out its line. A Received value that throws when read is skipped,
        /// so the separator is always written.
        /// </summary>
        private string CurrentMessagePreview
        {
            get
            {
                // WriteLine appends a newline after each part, which gives the viewer's multi-line
                // text box one header per line.
                using (StringWriter wtr = new StringWriter())
                {
                    if (this.SmsAccountSelected)
                    {
                        if (this.SelectedSmsMessage.From != null)
                        {
                            wtr.WriteLine("From: {0}", this.SelectedSmsMessage.From.Address);
                        }
                        try
                        {
                            wtr.WriteLine("Received: {0}", this.SelectedSmsMessage.Received.ToString());
                        }
                        catch (Exception ex)
                        {
                            ex.ToString();
                        }

                        wtr.WriteLine("-----------------");

                        if (this.SelectedSmsMessage.Body != null)
                        {
                            wtr.WriteLine(this.SelectedSmsMessage.Body);
                        }
                    }
                    else
                    {
                        if (this.SelectedEmailMessage.Subject != null)
                        {
                            wtr.WriteLine("Subject: {0}", this.SelectedEmailMessage.Subject);
                        }
                        if (this.SelectedEmailMessage.From != null)
                        {
                            wtr.WriteLine("From: {0}", this.SelectedEmailMessage.From.Address);
                        }
                        try
                        {
                            wtr.WriteLine("Received: {0}", this.SelectedEmailMessage.Received.ToString());
                        }
                        catch (Exception ex)
                        {
                            ex.ToString();
                        }

                        wtr.WriteLine("-----------------");

                        if (this.SelectedEmailMessage.BodyText != null)
                        {
                            wtr.WriteLine(this.SelectedEmailMessage.BodyText);
                        }
                    }

                    // Returns everything written so far as one string; the writer is disposed when
                    // the using block exits.
                    return wtr.GetStringBuilder().ToString();
                }
            }
        }

        /// <summary>
        /// Sends the selected message as a print job through the classic transport. The
        /// confirmation box appears only after SendOneFile returns without throwing. With no row
        /// selected there is nothing to print and nothing is reported.
        /// </summary>
        private void PrintSelected()
        {
            if (message_lst.SelectedIndices.Count == 0)
                return;

            if (this.SmsAccountSelected)
            {
                Transports.Classic.ClassicTransport.Default.SendOneFile(POOM.Poom2Html.SmsMessagePrintJob(this.SelectedSmsMessage));
                MessageBox.Show("SMS Message successfully queued for printing in ActivePrint.", "Success",
                                    MessageBoxButtons.OK, MessageBoxIcon.Information,
                                    MessageBoxDefaultButton.Button1);
            }
            else
            {
                Transports.Classic.ClassicTransport.Default.SendOneFile(POOM.Poom2Html.EmailMessagePrintJob(this.SelectedEmailMessage));
                MessageBox.Show("Email Message successfully queued for printing in ActivePrint.", "Success",
                                    MessageBoxButtons.OK, MessageBoxIcon.Information,
                                    MessageBoxDefaultButton.Button1);
            }
        }
        private void Mnu_PrintSelected_Click(object sender, EventArgs e)
        {
            this.PrintSelected();
        }
        private void Mnu_Close_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        /// <summary>
        /// Enter opens a modal viewer for the selected message; with no selection the key is
        /// ignored. The viewer is disposed once ShowDialog returns.
        /// </summary>
        private void emailFolderForm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter && message_lst.SelectedIndices.Count > 0)
            {
                MessageViewer viewer = new MessageViewer(this.CurrentMessagePreviewTitle, this.CurrentMessagePreview);
                viewer.ShowDialog();
                viewer.Dispose();
            }
        }
    }
}
