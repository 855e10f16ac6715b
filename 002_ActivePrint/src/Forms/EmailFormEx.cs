/*
 * Shows a tree of the session's email accounts and its SMS account, each with its folders as child
 * nodes, and opens an EmailFolderForm for the chosen folder. The constructor builds the tree once.
 * Selecting a node enables View Folder only for folder nodes. The click handler passes the
 * parent's text as the account name and the node's text as the folder name, which EmailFolderForm
 * matches by name.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using InTheHand.WindowsMobile.PocketOutlook;

namespace ActivePrint.Forms
{
	/// <summary>
	/// The form for selecting the folder that contains the Email or SMS Message
	/// </summary>
	class EmailFormEx : System.Windows.Forms.Form
	{		
		// SMS Account
		OutlookSession _session = null;
		private System.Windows.Forms.MenuItem Mnu_Close;
		private System.Windows.Forms.TreeView emailtreview_tree;
		private System.Windows.Forms.MenuItem Mnu_ViewFolder;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.MainMenu mainMenu1;

		// Constructor
		public EmailFormEx(OutlookSession session)
		{
			InitializeComponent();

			_session = session;

			emailtreview_tree.Nodes.Clear();

			TreeNode node;

			// Each email account becomes a top-level node with one child per folder name.
			foreach (EmailAccount oneAccount in _session.EmailAccounts)
			{
				node = new TreeNode(oneAccount.Name);					
				foreach (EmailMessageFolder folder in oneAccount.Folders)
				{
					node.Nodes.Add(folder.Name);
				}
				emailtreview_tree.Nodes.Add(node);				
			}


			// The SMS part has its own guard: an exception here leaves the email nodes in place
			// and the SMS node is not added.
			try
			{
				if (_session.SmsAccount != null)
				{
					node = new TreeNode(_session.SmsAccount.Name);

					// When the SMS account reports no folders, the five standard folders are
					// listed instead, skipping any that are null.
					if (_session.SmsAccount.Folders.Count > 0)
					{
						foreach (SmsMessageFolder folder in _session.SmsAccount.Folders)
						{
							node.Nodes.Add(folder.Name);
						}
					} 
					else
					{
						if (_session.SmsAccount.DeletedItems != null)
						{
							node.Nodes.Add(_session.SmsAccount.DeletedItems.Name);
						}
						if (_session.SmsAccount.Drafts != null)
						{
							node.Nodes.Add(_session.SmsAccount.Drafts.Name);
						}
						if (_session.SmsAccount.Inbox != null)
						{
							node.Nodes.Add(_session.SmsAccount.Inbox.Name);
						}
						if (_session.SmsAccount.Outbox != null)
						{
							node.Nodes.Add(_session.SmsAccount.Outbox.Name);
						}
						if (_session.SmsAccount.SentItems != null)
						{
							node.Nodes.Add(_session.SmsAccount.SentItems.Name);
						}
					}					
					emailtreview_tree.Nodes.Add(node);
				}				
			}
			catch (Exception exc)
			{
				exc.ToString();
			}

			// Expands the first account so its folders are visible at once; an empty tree is left
			// as is.
			if (emailtreview_tree.Nodes.Count > 0) 
			{
				emailtreview_tree.Nodes[0].Expand();
			}
            this.Resize +=new EventHandler(EmailFormEx_Resize);
		}       

		/// <summary>
		/// Places the label at the top and fits the tree below it in the remaining height.
		/// </summary>
		void EmailFormEx_Resize(object sender, EventArgs e)
		{
			label1.Left=3;
			label1.Top=3;
			label1.Width = this.Width - 6;
			
			emailtreview_tree.Left=3;
			emailtreview_tree.Top=label1.Bottom + 2;
			emailtreview_tree.Width=this.Width -6;
			emailtreview_tree.Height=ClientSize.Height - label1.Height - 7;			
		}
		
		protected override void Dispose( bool disposing )
		{			
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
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
			this.label1 = new System.Windows.Forms.Label();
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
			this.emailtreview_tree.Location = new System.Drawing.Point(3, 39);
			this.emailtreview_tree.Size = new System.Drawing.Size(234, 146);
			this.emailtreview_tree.AfterSelect += new TreeViewEventHandler(emailtreview_tree_AfterSelect);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(3, 0);
			this.label1.Size = new System.Drawing.Size(234, 36);
			this.label1.Text = "Choose the folder that contains the message you want to print:";
			// 
			// EmailFormEx
			// 
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.emailtreview_tree);
			this.Menu = this.mainMenu1;
			this.MinimizeBox = false;
			this.Text = "Email and SMS Messages";
		}
		#endregion

		#region EventHandlers
		private void Mnu_Close_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		private void emailtreview_tree_AfterSelect(object sender, TreeViewEventArgs e)
		{
			// Only child nodes are folders; top-level nodes are accounts, so View Folder stays
			// disabled for them and the click handler runs only after a folder node was selected.
			if (e.Node.Parent != null)
			{
				Mnu_ViewFolder.Enabled = true;
				return;
			}
			Mnu_ViewFolder.Enabled = false;	
		}

		private void Mnu_ViewFolder_Click(object sender, EventArgs e)
		{
			// These texts are the names EmailFolderForm uses to find the account and folder.
			string folderName = emailtreview_tree.SelectedNode.Text;
			string serviceName = emailtreview_tree.SelectedNode.Parent.Text;
			EmailFolderForm folderForm=new EmailFolderForm(_session, serviceName, folderName);
			
			// Modal, so the tree stays as it was while the folder form is open; disposed once
			// closed.
			folderForm.ShowDialog();
			folderForm.Dispose();
		}
		#endregion
	}
}
