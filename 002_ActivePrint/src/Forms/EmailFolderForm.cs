/*
 * Lists the messages of one email or SMS folder, named by account and folder name, and lets the
 * user view or print the selected one. The constructor fills the list once from
 * SubjectLinesInCurrentAccount. Later, SelectedSmsMessage or SelectedEmailMessage map the selected
 * row index back to a message in the same folder collection, so row order must match the folder's
 * enumeration order. SmsAccountSelected picks the SMS or email path each time it is read. Viewing
 * builds a title and text for a modal MessageViewer, and printing hands a print job for the
 * message to the default ClassicTransport.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.Text;
using System.IO;
using InTheHand.WindowsMobile.PocketOutlook;

namespace ActivePrint.Forms
{
	/// <summary>
	/// This is the form used when email or sms messages are to be printed
	/// </summary>
	class EmailFolderForm : System.Windows.Forms.Form
	{
		// SMS Account
		OutlookSession _session;

		// Selected Folder (to be used for drilldowns into Folders and SMSMessageFolders)
		private StringBuilder _service;
		/// <summary>
		/// Together with _service, holds the names passed to the constructor; every folder lookup
		/// below compares them with the Name values of the session's accounts and folders.
		/// </summary>
		private StringBuilder _folder;
		private System.Windows.Forms.MenuItem Mnu_PrintMessage;
		private System.Windows.Forms.MenuItem Mnu_Close;
		private System.Windows.Forms.ListView message_lst;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.ContextMenu List_ContextMenu;
		private System.Windows.Forms.MenuItem CtxMnu_View;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem CtxMnu_Print;
		private System.Windows.Forms.MainMenu mainMenu1;

		// Constructor
		public EmailFolderForm(OutlookSession session, string service, string folder)
		{
			InitializeComponent();

			_session = session;
			_service = new StringBuilder(service);
			_folder= new StringBuilder(folder);
 
			message_lst.Items.Clear();
			// Row i gets the summary of the i-th message in enumeration order, each with the
			// single icon at image index 0; the Selected... properties rely on this index match.
			foreach (string oneSubject in SubjectLinesInCurrentAccount)
			{
				ListViewItem item = new ListViewItem(oneSubject);
				item.ImageIndex = 0;
				message_lst.Items.Add(item);
			}

			// Gives the list a View and Print menu that acts on the selected row.
			message_lst.ContextMenu = List_ContextMenu;

			this.Resize += new EventHandler(EmailFolderForm_Resize);
		}

		void EmailFolderForm_Resize(object sender, EventArgs e)
		{
			// Keeps the list covering the whole client area after each resize.
			message_lst.Left=0;
			message_lst.Top =0;
			message_lst.Size =ClientSize;			
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new 
				System.ComponentModel.ComponentResourceManager(typeof(EmailFolderForm));
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.Mnu_PrintMessage = new System.Windows.Forms.MenuItem();
			this.Mnu_Close = new System.Windows.Forms.MenuItem();
			this.message_lst = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.imageList1 = new System.Windows.Forms.ImageList();
			this.List_ContextMenu = new System.Windows.Forms.ContextMenu();
			this.CtxMnu_View = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.CtxMnu_Print = new System.Windows.Forms.MenuItem();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.Mnu_PrintMessage);
			this.mainMenu1.MenuItems.Add(this.Mnu_Close);
			// 
			// Mnu_PrintMessage
			// 
			this.Mnu_PrintMessage.Text = "Print Selected";
			this.Mnu_PrintMessage.Click += new System.EventHandler(this.Mnu_PrintMessage_Click);
			// 
			// Mnu_Close
			// 
			this.Mnu_Close.Text = "Close";
			this.Mnu_Close.Click += new System.EventHandler(this.Mnu_Close_Click);
			// 
			// message_lst
			// 
			this.message_lst.Columns.Add(this.columnHeader1);
			// 			
			this.message_lst.Location = new System.Drawing.Point(3, 3);
			this.message_lst.Size = new System.Drawing.Size(234, 182);
			this.message_lst.SmallImageList = this.imageList1;
			this.message_lst.View = View.Details;
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "";
			this.columnHeader1.Width = 213;
			// 
			// imageList1
			// 
			this.imageList1.Images.Clear();
			this.imageList1.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource"))));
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
			this.CtxMnu_Print.Click += new System.EventHandler(this.Mnu_PrintMessage_Click);
			// 
			// EmailFolderForm
			// 
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.message_lst);
			this.Menu = this.mainMenu1;
			this.MinimizeBox = false;
			this.Text = "Email and SMS Messages";

		}

		/// <summary>
		/// True only when the session has an SMS account and the account name passed in equals its
		/// Name; in every other case the email path is taken.
		/// </summary>
		private bool SmsAccountSelected
		{
			get
			{
				if (_session.SmsAccount == null)
				{
					return false;
				} 
				else
				{
					if (_service.ToString() == _session.SmsAccount.Name)
					{
						return true;
					} 
					else
					{
						return false;
					}
				}
			}
		}

		/// <summary>
		/// Builds one summary line per message in the current folder. For SMS, the folder name is
		/// tested against the five standard folders in turn, falling back to a lookup by name in
		/// Folders. An SMS line quotes the first 15 characters of the body. A 40-character body
		/// yields its first 15 characters. A 9-character body makes Substring throw, so the catch
		/// quotes the whole body. Email lines use the subject instead. Any exception not caught per
		/// message returns an empty array, leaving the list empty.
		/// </summary>
		private string[] SubjectLinesInCurrentAccount
		{
			get
			{
				try
				{
					// The wait cursor covers the enumeration; the finally block restores the
					// default cursor on both normal and exception returns.
					Cursor.Current = Cursors.WaitCursor;

					ArrayList subjects = new ArrayList();

					if (SmsAccountSelected == true)
					{
						if (_folder.ToString() == _session.SmsAccount.DeletedItems.Name)
						{
							foreach (SmsMessage oneMessage in _session.SmsAccount.DeletedItems)
							{
								try
								{
									subjects.Add("\"" + oneMessage.Body.Substring(0, 15) + "\" - From:" + oneMessage.From);
								}
								catch (Exception exc)
								{
									exc.ToString();
									subjects.Add("\"" + oneMessage.Body + "\" - From:" + oneMessage.From);
								}								
							}
							return (string[]) subjects.ToArray(typeof(string));
						}
						if (_folder.ToString() == _session.SmsAccount.Drafts.Name)
						{
							foreach (SmsMessage oneMessage in _session.SmsAccount.Drafts)
							{
								try
								{
									subjects.Add("\"" + oneMessage.Body.Substring(0, 15) + "\" - From:" + oneMessage.From);
								}
								catch (Exception exc)
								{
									exc.ToString();
									subjects.Add("\"" + oneMessage.Body + "\" - From:" + oneMessage.From);
								}	
							}
							return (string[]) subjects.ToArray(typeof(string));
						}
						if (_folder.ToString() == _session.SmsAccount.Inbox.Name)
						{
							foreach (SmsMessage oneMessage in _session.SmsAccount.Inbox)
							{
								try
								{
									subjects.Add("\"" + oneMessage.Body.Substring(0, 15) + "\" - From:" + oneMessage.From);
								}
								catch (Exception exc)
								{
									exc.ToString();
									subjects.Add("\"" + oneMessage.Body + "\" - From:" + oneMessage.From);
								}	
							}
							return (string[]) subjects.ToArray(typeof(string));
						}
						if (_folder.ToString() == _session.SmsAccount.Outbox.Name)
						{
							foreach (SmsMessage oneMessage in _session.SmsAccount.Outbox)
							{
								try
								{
									subjects.Add("\"" + oneMessage.Body.Substring(0, 15) + "\" - From:" + oneMessage.From);
								}
								catch (Exception exc)
								{
									exc.ToString();
									subjects.Add("\"" + oneMessage.Body + "\" - From:" + oneMessage.From);
								}	
							}
							return (string[]) subjects.ToArray(typeof(string));
						}
						if (_folder.ToString() == _session.SmsAccount.SentItems.Name)
						{
							foreach (SmsMessage oneMessage in _session.SmsAccount.SentItems)
							{
								try
								{
									subjects.Add("\"" + oneMessage.Body.Substring(0, 15) + "\" - From:" + oneMessage.From);
								}
								catch (Exception exc)
								{
									exc.ToString();
									subjects.Add("\"" + oneMessage.Body + "\" - From:" + oneMessage.From);
								}	
							}
							return (string[]) subjects.ToArray(typeof(string));
						}
						// A folder name matching none of the standard folders is looked up by name
						// in the account's folder collection.
						foreach (SmsMessage oneMessage in _session.SmsAccount.Folders[_folder.ToString()])
						{
							try
							{
								subjects.Add("\"" + oneMessage.Body.Substring(0, 15) + "\" - From:" + oneMessage.From);
							}
							catch (Exception exc)
							{
								exc.ToString();
								subjects.Add("\"" + oneMessage.Body + "\" - From:" + oneMessage.From);
							}	
						}
						return (string[]) subjects.ToArray(typeof(string));
					}

					// Email path: both account and folder are looked up by name; any exception
					// from these lookups ends in the outer catch.
					foreach (EmailMessage oneMessage in _session.EmailAccounts[_service.ToString()].Folders[_folder.ToString()])
					{        
						subjects.Add(oneMessage.Subject + " - From:" + oneMessage.From);
					}

					return (string[]) subjects.ToArray(typeof(string));
				} 
				catch (Exception exc)
				{	
					exc.ToString();									
					return (string[]) new ArrayList().ToArray(typeof(string));
				}
				finally
				{
					Cursor.Current = Cursors.Default;
				}													
			}
		}

		/// <summary>
		/// Maps the first selected row back to a message by its index, testing folders in the same
		/// order as SubjectLinesInCurrentAccount; returns null when nothing is selected. It does
		/// not test SmsAccountSelected, so callers reach it only on the SMS path.
		/// </summary>
		private SmsMessage SelectedSmsMessage
		{
			get
			{
				if (message_lst.SelectedIndices.Count == 0)
				{
					return null;
				}

				if (_folder.ToString() == _session.SmsAccount.DeletedItems.Name)
				{
					return _session.SmsAccount.DeletedItems[message_lst.SelectedIndices[0]];
				}
				if (_folder.ToString() == _session.SmsAccount.Drafts.Name)
				{
					return _session.SmsAccount.Drafts[message_lst.SelectedIndices[0]];
				}
				if (_folder.ToString() == _session.SmsAccount.Inbox.Name)
				{
					return _session.SmsAccount.Inbox[message_lst.SelectedIndices[0]];
				}
				if (_folder.ToString() == _session.SmsAccount.Outbox.Name)
				{
					return _session.SmsAccount.Outbox[message_lst.SelectedIndices[0]];
				}
				if (_folder.ToString() == _session.SmsAccount.SentItems.Name)
				{
					return _session.SmsAccount.SentItems[message_lst.SelectedIndices[0]];
				}
				return _session.SmsAccount.Folders[_folder.ToString()][message_lst.SelectedIndices[0]];			
			}
		}

		/// <summary>
		/// Email counterpart: resolves account and folder by name again and indexes by the first
		/// selected row; null when nothing is selected.
		/// </summary>
		private EmailMessage SelectedEmailMessage
		{
			get
			{				
				if (message_lst.SelectedIndices.Count == 0)
				{
					return null;
				}

				return _session.EmailAccounts[_service.ToString()].Folders[_folder.ToString()][message_lst.SelectedIndices[0]];				
			}
		}

		/// <summary>
		/// Rebuilds the selected row's summary with the same 15-character rule as the list, for use
		/// as the viewer title; each SelectedSmsMessage access repeats the folder lookup.
		/// </summary>
		private string CurrentMessagePreviewTitle
		{
			get
			{
				if (SmsAccountSelected == true)
				{
					try
					{
						return "\"" + SelectedSmsMessage.Body.Substring(0, 15) + "\" - From:" + SelectedSmsMessage.From;
					}
					catch (Exception exc)
					{
						exc.ToString();
						return "\"" + SelectedSmsMessage.Body + "\" - From:" + SelectedSmsMessage.From;
					}
				}

				return SelectedEmailMessage.Subject + " - From:" + SelectedEmailMessage.From;
			}
		}			

		/// <summary>
		/// Builds the viewer text: header lines, a dashed separator, then the body. From and body
		/// lines are skipped when null, and the email path also writes Subject when it is not null.
		/// If reading Received throws, that line is silently left out.
		/// </summary>
		private string CurrentMessagePreview
		{
			get
			{
				if (SmsAccountSelected == true)
				{
					using (StringWriter writer = new StringWriter())
					{						
						if (SelectedSmsMessage.From != null)
						{
							writer.WriteLine("From: {0}", SelectedSmsMessage.From.Address);
						}

						try
						{
							writer.WriteLine("Received: {0}",SelectedSmsMessage.Received.ToString());
						}
						catch (Exception exc)
						{
							exc.ToString();
						}

						writer.WriteLine("-----------------");

						// Write the body
						if (SelectedSmsMessage.Body != null)
						{
							writer.WriteLine(SelectedSmsMessage.Body);
						}

						return writer.GetStringBuilder().ToString();
					}
				}
				else
				{
					using (StringWriter writer = new StringWriter())
					{
						if (SelectedEmailMessage.Subject != null)
						{
							writer.WriteLine("Subject: {0}", SelectedEmailMessage.Subject);
						}

						if (SelectedEmailMessage.From != null)
						{
							writer.WriteLine("From: {0}", SelectedEmailMessage.From.Address);
						}

						try
						{
							writer.WriteLine("Received: {0}", SelectedEmailMessage.Received.ToString());
						}
						catch (Exception exc)
						{
							exc.ToString();
						}						

						writer.WriteLine("-----------------");

						// Write any text in the body
						if (SelectedEmailMessage.BodyText != null)
						{
							writer.WriteLine(SelectedEmailMessage.BodyText);
						}							
						
						return writer.GetStringBuilder().ToString();
					}
				}
			}
		}

		private void Mnu_Close_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		private void CtxMnu_View_Click(object sender, EventArgs e)
		{
			// With no row selected there is no message to view.
			if (message_lst.SelectedIndices.Count == 0)
			{
				return;
			}

			// Title and text are both computed from the current selection before the modal dialog
			// opens, and the dialog is disposed once it closes.
			MessageViewer preview = 
				new MessageViewer(this.CurrentMessagePreviewTitle, this.CurrentMessagePreview);
			preview.ShowDialog();
			preview.Dispose();
		}

		/// <summary>
		/// Shared by the main-menu Print Selected item and the context-menu Print item. The print
		/// job built from the selected message goes to the default ClassicTransport. The success
		/// box appears only after SendOneFile returns; if it throws, the exception propagates and
		/// no box is shown.
		/// </summary>
		private void PrintSelected()
		{
			// With no row selected there is nothing to print and nothing is reported.
			if (message_lst.SelectedIndices.Count == 0)
			{
				return;
			}

			if (SmsAccountSelected)
			{
				Transports.Classic.ClassicTransport.Default.SendOneFile(
					ActivePrint.POOM.Poom2Html.SmsMessagePrintJob(this.SelectedSmsMessage));
				MessageBox.Show("SMS Message successfully queued for printing in ActivePrint.",
					"Success",MessageBoxButtons.OK,MessageBoxIcon.Information);
			}
			else
			{
				Transports.Classic.ClassicTransport.Default.SendOneFile(
					ActivePrint.POOM.Poom2Html.EmailMessagePrintJob(this.SelectedEmailMessage));
				MessageBox.Show("Email Message successfully queued for printing in ActivePrint.",
					"Success",MessageBoxButtons.OK,MessageBoxIcon.Information);
			}
		}

		private void Mnu_PrintMessage_Click(object sender, EventArgs e)
		{
			PrintSelected();
		}
	}
}
