/*
 * Tests that printing a Pocket Outlook item from the program's forms queues exactly one HTML page
 * holding that item's fields. OpenStore writes an XML store to a fixed temp file, points
 * POOM_STORE at it and opens a session, which the tests hand to a form. PrintFirst then uses
 * reflection to select the first row of the form's private list and call its private
 * PrintSelected. A timer closes the message box that PrintSelected shows and keeps its caption.
 * The page is read back from the newest job in Settings.Default.PrintQueueClass.PrintJobs, a queue
 * that keeps growing across all the tests.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using ActivePrint_SP.Forms;
using ActivePrint_SP.Internals;
using ActivePrint_SP.POOM;
using InTheHand.WindowsMobile.PocketOutlook;
using Xunit;

namespace ActivePrint_SP.Tests
{
	/// <summary>
	/// Pocket Outlook items printed as the program does it: the form's Print Selected builds the
	/// page with Poom2Html and queues it through the classic transport.
	/// </summary>
	public class PocketOutlookTests
	{
		/// <summary>
		/// One item of each kind: an appointment, a contact, a task, a message in the Mail
		/// account's Inbox and an SMS in the SMS account's Inbox.
		/// </summary>
		const string Store = @"<PocketOutlook>
  <Appointment><Subject>Dentist</Subject><Location>12 High Street</Location><Sensitivity>Private</Sensitivity>
    <Start>2026-12-14T09:30:00</Start><End>2026-12-14T11:00:00</End><Body>Bring the card</Body></Appointment>
  <Contact><FileAs>Miller, Anna</FileAs><CompanyName>Miller &amp; Sons</CompanyName>
    <BusinessAddressCity>Leeds</BusinessAddressCity><WebPage>http://www.example.com/</WebPage></Contact>
  <Task><Subject>Report</Subject><Importance>High</Importance><DueDate>2026-12-18T00:00:00</DueDate></Task>
  <EmailAccount Name='Mail'><Folder Name='Inbox'><EmailMessage><Subject>Invoice</Subject><From>accounts@example.com</From>
    <BodyText>Dear customer,
see attached.</BodyText><Attachment>invoice.pdf</Attachment></EmailMessage></Folder></EmailAccount>
  <SmsAccount Name='SMS'><Inbox><SmsMessage><From>+44 7700 900123</From><Body>Running late</Body></SmsMessage></Inbox></SmsAccount>
</PocketOutlook>";

		static OutlookSession OpenStore(string xml)
		{
			// Every call reuses this path, so the previous test's store is deleted first; with
			// null xml the file stays absent, which is the missing-store case.
			string path = Path.Combine(Path.GetTempPath(), "poom-store-test.xml");
			File.Delete(path);
			if (xml != null)
			{
				File.WriteAllText(path, xml);
			}
			// The variable is set before the session is constructed, so each new session sees the
			// file just written.
			Environment.SetEnvironmentVariable("POOM_STORE", path);
			return new OutlookSession();
		}

		/// <summary>
		/// Selects the first row of the form's list and runs its Print Selected; returns the caption
		/// of the message box it showed (closed at once), or null, and the page it queued, or null.
		/// </summary>
		static string PrintFirst(Form form, string list, out string page)
		{
			// Count taken before printing; a page is returned only if the queue grows past it, so
			// jobs left by earlier tests aren't taken for this one.
			int queued = Settings.Default.PrintQueueClass.PrintJobs.Count;
			// The list argument is the name of the form's private ListView field.
			ListView lst = (ListView)form.GetType().GetField(list, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
			// Mono's list takes a selection only once its window exists, as it does on screen.
			Assert.NotEqual(IntPtr.Zero, lst.Handle);
			// With no rows nothing is selected, which the empty-folder and missing-store tests use
			// to expect no caption and no page.
			if (lst.Items.Count > 0)
			{
				lst.Items[0].Selected = true;
			}

			string caption = null;
			// PrintSelected shows a modal box that would block the test; the Windows Forms timer
			// still ticks inside the box's message loop, closing every form other than the one
			// under test every 100 ms.
			Timer closer = new Timer();
			closer.Interval = 100;
			closer.Tick += delegate
			{
				// A copy is iterated because Close removes the form from Application.OpenForms
				// during the loop.
				foreach (Form open in new System.Collections.ArrayList(Application.OpenForms))
				{
					if (open != form)
					{
						caption = open.Text;
						open.Close();
					}
				}
			};
			closer.Start();
			// Invoke returns only after PrintSelected finishes, that is, after the timer has
			// closed any box.
			form.GetType().GetMethod("PrintSelected", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, null);
			// Disposed so it cannot close forms opened by later tests.
			closer.Dispose();

			var jobs = Settings.Default.PrintQueueClass.PrintJobs;
			page = jobs.Count > queued ? Encoding.UTF8.GetString(jobs[jobs.Count - 1].Buffer) : null;
			return caption;
		}

		/// <summary>
		/// Reads the newest job, so it expects at least one job to have been queued.
		/// </summary>
		static string LastJobFileName()
		{
			var jobs = Settings.Default.PrintQueueClass.PrintJobs;
			return jobs[jobs.Count - 1].FileName;
		}

		/// <summary>
		/// The appointment's 90 is its length in minutes: 09:30 to 11:00. The contact's ampersand
		/// must appear escaped as &amp;amp;.
		/// </summary>
		[Theory]
		[InlineData("Appointments", "Dentist", "12 High Street|Private|90|Bring the card")]
		[InlineData("Contacts", "Miller, Anna", "Miller &amp; Sons|Leeds|http://www.example.com/")]
		[InlineData("Tasks", "Report", "High|Due Date:")]
		public void PimItemPrintsItsFields(string type, string title, string fields)
		{
			using (StandardPIM form = new StandardPIM(OpenStore(Store), (StandardPOOMItemTypes)Enum.Parse(typeof(StandardPOOMItemTypes), type)))
			{
				string page;
				Assert.Equal("Success", PrintFirst(form, "item_lst", out page));
				Assert.Contains("<title>" + title + "</title>", page);
				foreach (string field in fields.Split('|'))
				{
					Assert.Contains(field, page);
				}
			}
		}

		[Fact]
		public void EmailMessagePrintsBodySenderAndAttachments()
		{
			using (EmailFolderForm form = new EmailFolderForm(OpenStore(Store), "Mail", "Inbox"))
			{
				string page;
				Assert.Equal("Success", PrintFirst(form, "message_lst", out page));
				Assert.Contains("<b>Invoice</b>", page);
				Assert.Contains("accounts@example.com", page);
				Assert.Contains("invoice.pdf<br>", page);
				Assert.Contains("Dear customer,<br>", page);
			}
		}

		/// <summary>
		/// Without a subject the file name comes from the body: "No subject line here" becomes "No
		/// subject line h.html", the first 17 characters. An empty subject gives just ".html".
		/// </summary>
		[Theory]
		[InlineData("<BodyText>No subject line here</BodyText>", "No subject line h.html")]
		[InlineData("<Subject></Subject>", ".html")]
		public void EmailMessageWithoutSubjectOrBodyTextPrints(string fields, string file)
		{
			string store = "<PocketOutlook><EmailAccount Name='Mail'><Folder Name='Inbox'><EmailMessage><From>accounts@example.com</From>"
				+ fields + "</EmailMessage></Folder></EmailAccount></PocketOutlook>";
			using (EmailFolderForm form = new EmailFolderForm(OpenStore(store), "Mail", "Inbox"))
			{
				string page;
				Assert.Equal("Success", PrintFirst(form, "message_lst", out page));
				Assert.Contains("None", page);
				Assert.Equal(file, LastJobFileName());
			}
		}

		[Fact]
		public void SmsMessageFromStandardFolderPrints()
		{
			// The tree and the folder form share one session over the same store.
			OutlookSession session = OpenStore(Store);

			// The SMS account lists no folders, so the tree offers its five standard folders.
			using (EmailFormEx tree = new EmailFormEx(session))
			{
				TreeView nodes = (TreeView)tree.GetType().GetField("emailtreview_tree", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(tree);
				// Nodes[1] is the second account node, the SMS account, given the store's order.
				Assert.Equal(5, nodes.Nodes[1].Nodes.Count);
			}

			using (EmailFolderForm form = new EmailFolderForm(session, "SMS", "Inbox"))
			{
				string page;
				Assert.Equal("Success", PrintFirst(form, "message_lst", out page));
				Assert.Contains("<title>SMS Message</title>", page);
				Assert.Contains("+44 7700 900123", page);
				Assert.Contains("Running late<br>", page);
			}
		}

		[Fact]
		public void SmsMessageWithoutBodyPrints()
		{
			string store = "<PocketOutlook><SmsAccount Name='SMS'><Inbox><SmsMessage><From>+44 7700 900123</From></SmsMessage></Inbox></SmsAccount></PocketOutlook>";
			using (EmailFolderForm form = new EmailFolderForm(OpenStore(store), "SMS", "Inbox"))
			{
				string page;
				Assert.Equal("Success", PrintFirst(form, "message_lst", out page));
				Assert.Contains("+44 7700 900123", page);
				Assert.Equal(".html", LastJobFileName());
			}
		}

		[Fact]
		public void EmptyFolderPrintsNothing()
		{
			// The store has no SMS Outbox messages, so the list is empty.
			using (EmailFolderForm form = new EmailFolderForm(OpenStore(Store), "SMS", "Outbox"))
			{
				string page;
				Assert.Null(PrintFirst(form, "message_lst", out page));
				Assert.Null(page);
			}
		}

		[Fact]
		public void MissingStoreListsNothingAndPrintsNothing()
		{
			using (StandardPIM form = new StandardPIM(OpenStore(null), StandardPOOMItemTypes.Tasks))
			{
				string page;
				Assert.Null(PrintFirst(form, "item_lst", out page));
				Assert.Null(page);
			}
		}
	}
}
