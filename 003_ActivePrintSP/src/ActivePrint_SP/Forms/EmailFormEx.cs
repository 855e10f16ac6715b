/*
 * Shows each email account and the SMS account as top-level tree nodes, with their folder names as
 * child nodes, and opens an EmailFolderForm for the chosen folder. Only folder nodes, which have a
 * parent, enable View Folder. Both the menu item and the Enter key pass the parent node's text as
 * the service name and the node's own text as the folder name. EmailFolderForm then uses those
 * names to look the folder up again.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using InTheHand.WindowsMobile.PocketOutlook;

namespace ActivePrint_SP.Forms
{
    /// <summary>
    /// Region based alternative to EmailForm
    /// No need to scroll down and select the account you want to view,
    /// and the treeview can save on form region too!
    /// </summary>
    internal class EmailFormEx : System.Windows.Forms.Form
    {
        /// <summary>
        /// Used to build the tree and passed on to each EmailFolderForm that is opened.
        /// </summary>
        private OutlookSession _session = null;
        private TreeView emailtreview_tree;
        private MenuItem Mnu_ViewFolder;
        private MenuItem Mnu_Close;
        private MainMenu mainMenu1;
        /// <summary>
        /// Construct the form
        /// </summary>
        /// <param name="session">outlook</param>
        public EmailFormEx(OutlookSession session)
        {
            this.InitializeComponent();

            _session = session;
            
            // parse through accounts and folders ...
            emailtreview_tree.Nodes.Clear();

            // email accounts first
                foreach (EmailAccount act in _session.EmailAccounts)
            {
                // The node label is the account name, which is later read back as the service
                // name; the tree text is the only link back to the account.
                TreeNode accountNode = new TreeNode(act.Name);
                foreach (EmailMessageFolder fld in act.Folders)
                {
                    accountNode.Nodes.Add(fld.Name);
                }
                emailtreview_tree.Nodes.Add(accountNode);
            }

            // then an sms account
            TreeNode smsNode;
            try
            {
                // The SMS node is added only when an SMS account exists. Any exception while
                // reading it is swallowed, leaving a tree of email accounts only.
                if (_session.SmsAccount != null)
                {
                    smsNode = new TreeNode(_session.SmsAccount.Name);

                    // When the account reports no folders, the non-null standard folders are
                    // listed instead, under the same names that EmailFolderForm matches against.
                    if (_session.SmsAccount.Folders.Count > 0)
                    {
                        foreach (SmsMessageFolder fld in _session.SmsAccount.Folders)
                        {
                            smsNode.Nodes.Add(fld.Name);
                        }
                    }
                    else
                    {
                        // build some default SMS folders!
                        if (_session.SmsAccount.DeletedItems != null) smsNode.Nodes.Add(_session.SmsAccount.DeletedItems.Name);
                        if (_session.SmsAccount.Drafts != null) smsNode.Nodes.Add(_session.SmsAccount.Drafts.Name);
                        if (_session.SmsAccount.Inbox != null) smsNode.Nodes.Add(_session.SmsAccount.Inbox.Name);
                        if (_session.SmsAccount.Outbox != null) smsNode.Nodes.Add(_session.SmsAccount.Outbox.Name);
                        if (_session.SmsAccount.SentItems != null) smsNode.Nodes.Add(_session.SmsAccount.SentItems.Name);
                    }

                    emailtreview_tree.Nodes.Add(smsNode);
                }
            }
            catch (Exception ex)
            {
                ex.ToString();
            }

            // Opens the first account so that its folders are visible at once; an empty tree is
            // left as it is.
            if (emailtreview_tree.Nodes.Count > 0) emailtreview_tree.Nodes[0].Expand();

            emailtreview_tree.Focus();
            this.Resize += new EventHandler(EmailFormEx_Resize);
            emailtreview_tree.KeyDown += new KeyEventHandler(EmailFormEx_KeyDown);
        }
        void EmailFormEx_Resize(object sender, EventArgs e)
        {
            emailtreview_tree.Left = 0;
            emailtreview_tree.Top = 0;
            emailtreview_tree.Size = this.ClientSize;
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
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.Mnu_ViewFolder = new System.Windows.Forms.MenuItem();
            this.Mnu_Close = new System.Windows.Forms.MenuItem();
            this.emailtreview_tree = new System.Windows.Forms.TreeView();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.Mnu_ViewFolder);
            this.mainMenu1.MenuItems.Add(this.Mnu_Close);
            // 
            // Mnu_ViewFolder
            // 
            this.Mnu_ViewFolder.Enabled = false;
            this.Mnu_ViewFolder.Text = "View Folder";
            this.Mnu_ViewFolder.Click += new System.EventHandler(this.Mnu_ViewFolder_Click);
            // 
            // Mnu_Close
            // 
            this.Mnu_Close.Text = "Close";
            this.Mnu_Close.Click += new System.EventHandler(this.Mnu_Close_Click);
            // 
            // emailtreview_tree
            // 
            this.emailtreview_tree.Indent = 20;
            this.emailtreview_tree.Location = new System.Drawing.Point(3, 3);
            this.emailtreview_tree.Size = new System.Drawing.Size(170, 174);
            this.emailtreview_tree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.emailtreview_tree_AfterSelect);
            // 
            // EmailFormEx
            // 
            this.ClientSize = new System.Drawing.Size(176, 180);
            this.Controls.Add(this.emailtreview_tree);
            this.Menu = this.mainMenu1;
            this.Text = "Email and SMS Messages";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.EmailFormEx_KeyDown);

        }
        #endregion

        private void Mnu_ViewFolder_Click(object sender, EventArgs e)
        {
            try
            {
                // Reading SelectedNode and its Parent happens inside the try. No selection, or a
                // top-level node, raises here and the error is shown through ErrorHandler.
                string folder = emailtreview_tree.SelectedNode.Text;
                string service = emailtreview_tree.SelectedNode.Parent.Text;

                EmailFolderForm form = new EmailFolderForm(_session, service, folder);
                form.ShowDialog();
                form.Dispose();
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
        private void emailtreview_tree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Only child nodes are folders, so View Folder is enabled just for them. Selecting an
            // account node disables it again.
            if (e.Node.Parent != null)
            {
                Mnu_ViewFolder.Enabled = true;
            }
            else
            {
                Mnu_ViewFolder.Enabled = false;
            }
        }
        private void EmailFormEx_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                // Enabled becomes true only after a node with a parent has been selected, so
                // SelectedNode.Parent is non-null on this path.
                if (Mnu_ViewFolder.Enabled)
                {
                    string folder = emailtreview_tree.SelectedNode.Text;
                    string service = emailtreview_tree.SelectedNode.Parent.Text;

                    EmailFolderForm form = new EmailFolderForm(_session, service, folder);
                    form.ShowDialog();
                    form.Dispose();
                }
            }
        }
    }
}
