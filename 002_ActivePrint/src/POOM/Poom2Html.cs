/*
 * Renders Pocket Outlook appointments, tasks, contacts, SMS messages and email messages as
 * standalone HTML pages, and wraps each page in a print job. Each public PrintJob method either
 * takes an item directly or looks it up by index in a session collection. It then sets the job's
 * file name (plus an icon extension for appointments and contacts) and stores the UTF-8 bytes of
 * the page built by the matching private Convert method. The Convert methods write into a
 * StringWriter, building two-column table rows through CreateLine, CreateHtmlLine and Spacer, and
 * run item text through HtmlEncode. The class keeps no state, so its methods can be called in any
 * order.
 */
using System;
using System.IO;
using InTheHand;
using InTheHand.WindowsMobile.PocketOutlook;
using PrintJobClass = ActivePrint.ActivePrintCore.PrintQueueClass.PrintJobClass;


namespace ActivePrint.POOM
{
	class Poom2Html
	{
		#region Helper Functions
		/// <summary>
		/// Escapes the four characters that matter in element text and quoted attributes. The
		/// ampersand is replaced first: if it came last, the entities added by the other
		/// replacements would be escaped again, turning "a&lt;b" into "a&amp;amp;lt;b" instead of
		/// "a&amp;lt;b". A null input stays null, which string formatting then writes as nothing.
		/// </summary>
		private static string HtmlEncode(string text)
		{
			if (text == null)
			{
				return null;
			}

			return text.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("\"", "&quot;");
		}

		/// <summary>
		/// Plain-text variant: it encodes the value and then hands it to CreateHtmlLine, so use it
		/// for any raw item field.
		/// </summary>
		private static string CreateLine(string title, string val)
		{
			return CreateHtmlLine(title, HtmlEncode(val));
		}

		/// <summary>
		/// Builds one label/value table row, with the bold label in the 25% column and the value in
		/// the 75% column. The value is inserted without encoding, so callers must pass HTML that
		/// is already escaped. An empty or null value yields an empty string, which drops the whole
		/// row instead of leaving a label with nothing beside it.
		/// </summary>
		private static string CreateHtmlLine(string title, string val)
		{
			if (String2.IsNullOrEmpty(val))
			{
				return string.Empty;
			}

			using (StringWriter s = new StringWriter())
			{
				s.WriteLine("  <tr>");
				s.WriteLine("    <td width=\"25%\" align=\"left\" valign=\"top\"><b>{0}</b></td>", title);
				s.WriteLine("    <td width=\"75%\" align=\"left\" valign=\"top\">{0}</td>", val);
				s.WriteLine("  </tr>");
				s.Flush();
	
				return s.GetStringBuilder().ToString();
			}
		}

		/// <summary>
		/// A blank row that separates groups of fields; the non-breaking spaces give each cell
		/// content, so the row shows as a gap.
		/// </summary>
		private static string Spacer
		{
			get
			{
				using (StringWriter s = new StringWriter())
				{
					s.WriteLine("  <tr>");
					s.WriteLine("    <td width=\"25%\" align=\"left\" valign=\"top\">&nbsp;</td>");
					s.WriteLine("    <td width=\"75%\" align=\"left\" valign=\"top\">&nbsp;</td>");
					s.WriteLine("  </tr>");
					s.Flush();

					return s.GetStringBuilder().ToString();
				}
			}
		}

		/// <summary>
		/// Formats an address as three &lt;br&gt;-terminated HTML lines (street, then "city, state
		/// postalcode", then country) and encodes each part here. For street "S", city "C", state
		/// "ST", postal code "P" and country "X", the result is "S&lt;br&gt;", "C, ST P&lt;br&gt;"
		/// and "X&lt;br&gt;". Missing parts leave their place empty. Any exception yields an empty
		/// string, which drops the address row.
		/// </summary>
		private static string CreateAddressString(string street,
												  string city,
												  string state,
												  string postalcode,
												  string country)
		{
			try
			{
				// With every part empty there is nothing to show, so no row is produced.
				if (String2.IsNullOrEmpty(street) &&
					String2.IsNullOrEmpty(city) &&
					String2.IsNullOrEmpty(state) &&
					String2.IsNullOrEmpty(postalcode) &&
					String2.IsNullOrEmpty(country))
				{
					return string.Empty;
				}

				using (StringWriter s = new StringWriter())
				{
					s.WriteLine("{0}<br>", HtmlEncode(street));
					s.WriteLine("{0}, {1} {2}<br>", HtmlEncode(city), HtmlEncode(state), HtmlEncode(postalcode));
					s.WriteLine("{0}<br>", HtmlEncode(country));
					s.Flush();

					if (s.GetStringBuilder().Length > 17)
					{
						return s.GetStringBuilder().ToString();
					}

					return string.Empty;
				}
			}
			catch (Exception ex)
			{
				ex.ToString();
				return string.Empty;
			}
		}

		/// <summary>
		/// Compares the given name with the session's SMS account name. If reading that account
		/// throws, the name counts as not SMS, so GeneralMessagePrintJob falls through to the email
		/// accounts.
		/// </summary>
		private static bool IsAnSmsAccount(OutlookSession session, string accountname)
		{
			try
			{
				if (session.SmsAccount.Name == accountname)
				{
					return true;
				}

				return false;
			}
			catch (Exception ex)
			{
				ex.ToString();
				return false;
			}
		}
		#endregion Helper Functions

		#region Appointment Code
		/// <summary>
		/// Fetches the appointment by position in the session's appointment collection and renders
		/// it; the index must be valid for that collection.
		/// </summary>
		public static PrintJobClass AppointmentPrintJob(OutlookSession session, int index)
		{
			return AppointmentPrintJob(session.Appointments.Items[index]);
		}

		public static PrintJobClass AppointmentPrintJob(Appointment appt)
		{
			PrintJobClass pj = new PrintJobClass();

			// A null subject concatenates as empty, giving a file name of just ".html"; the
			// subject is not encoded or filtered for the file name.
			pj.FileName = appt.Subject + ".html";
			pj.IconExtension = ".vcs";

			// The job carries bytes rather than text, so the finished page is encoded as UTF-8
			// here.
			pj.Buffer = System.Text.Encoding.UTF8.GetBytes(ConvertAppointment(appt));

			return pj;
		}

		/// <summary>
		/// Writes the title and bold heading from the subject, or "None" when it is empty. A rule
		/// follows, then a table with location and sensitivity, the times, categories and notes,
		/// with Spacer rows between the groups.
		/// </summary>
		private static string ConvertAppointment(Appointment appt)
		{
			using (StringWriter s = new StringWriter())
			{
				s.WriteLine("<html>");

				s.WriteLine("<head>");
				
				if (String2.IsNullOrEmpty(appt.Subject))
				{
					s.WriteLine("<title>None</title>");
				}
				else
				{
					s.WriteLine("<title>{0}</title>", HtmlEncode(appt.Subject));
				}
				s.WriteLine("</head>");

				s.WriteLine("<body>");
				
				if (String2.IsNullOrEmpty(appt.Subject))
				{
					s.Write("<b>None</b><br>");
				}
				else
				{
					s.Write("<b>{0}</b><br>", HtmlEncode(appt.Subject));
				}
				s.Write("<hr noshade color=\"#000000\">");

				s.Write("<table border=\"0\" cellpadding=\"0\" cellspacing=\"0\" style=\"border-collapse: collapse\" bordercolor=\"#111111\" width=\"100%\" id=\"AutoNumber1\">");

				s.Write(CreateLine("Location:", appt.Location));

				// Each enum, date or duration read sits in its own try, so if one throws, only its
				// row is dropped and the rest of the page is still built.
				try
				{
					s.Write(CreateLine("Sensitivity:", appt.Sensitivity.ToString()));
				}
				catch (Exception ex)
				{
					ex.ToString();
				}

				s.Write(Spacer);

				try
				{
					s.Write(CreateLine("Start:", appt.Start.ToString()));
				}
				catch (Exception ex)
				{
					ex.ToString();
				}

				try
				{
					s.WriteLine(CreateLine("All Day Event:", appt.AllDayEvent.ToString()));
				}
				catch (Exception ex)
				{
					ex.ToString();
				}

				try
				{
					// Duration is shown as a count of minutes: a 90-minute appointment prints
					// "90", and a 45-second one prints "0.75".
					s.Write(CreateLine("Duration:", appt.Duration.TotalMinutes.ToString()));
				}
				catch (Exception ex)
				{
					ex.ToString();
				}

				try
				{
					s.Write(CreateLine("End:", appt.End.ToString()));
				}
				catch (Exception ex)
				{
					ex.ToString();
				}

				s.Write(Spacer);

				s.WriteLine(CreateLine("Categories:", appt.Categories));

				s.Write(Spacer);

				// The notes are encoded as one value; line breaks in the body are not turned into
				// <br> here, as they are for the message bodies below.
				s.Write(CreateLine("Notes:", appt.Body));

				s.WriteLine("</table>");

				s.WriteLine("<hr noshade color=\"#000000\">");

				s.WriteLine("</body>");

				s.WriteLine("</html>");

				s.Flush();


				return s.GetStringBuilder().ToString();
			}
		}
		#endregion Appointment Code

		#region Task Code
		/// <summary>
		/// Same pattern as the appointment overload, but reading from the session's task
		/// collection.
		/// </summary>
		public static PrintJobClass TaskPrintJob(OutlookSession session, int index)
		{
			return TaskPrintJob(session.Tasks.Items[index]);
		}

		public static PrintJobClass TaskPrintJob(Task task)
		{
			PrintJobClass pj = new PrintJobClass();

			// Unlike appointments and contacts, no icon extension is set for a task.
			pj.FileName = task.Subject + ".html";

			pj.Buffer = System.Text.Encoding.UTF8.GetBytes(ConvertTask(task));

			return pj;
		}

		/// <summary>
		/// Follows the appointment layout: completion state and date, then start and due dates,
		/// then importance, sensitivity and categories, then notes. Every property read except the
		/// notes is guarded, so a failing field removes only its own row.
		/// </summary>
		private static string ConvertTask(Task task)
		{
			using (StringWriter s = new StringWriter())
			{
				s.WriteLine("<html>");

				s.WriteLine("<head>");

				if (String2.IsNullOrEmpty(task.Subject))
				{
					s.WriteLine("<title>None</title>");
				}
				else
				{
					s.WriteLine("<title>{0}</title>", HtmlEncode(task.Subject));
				}
				s.WriteLine("</head>");

				s.WriteLine("<body>");

				if (String2.IsNullOrEmpty(task.Subject))
				{
					s.Write("<b>None</b><br>");
				}
				else
				{
					s.Write("<b>{0}</b><br>", HtmlEncode(task.Subject));
				}
				s.Write("<hr noshade color=\"#000000\">");

				s.Write("<table border=\"0\" cellpadding=\"0\" cellspacing=\"0\" style=\"border-collapse: collapse\" bordercolor=\"#111111\" width=\"100%\" id=\"AutoNumber1\">");

				try
				{
					s.Write(CreateLine("Complete:", task.Complete.ToString()));
				}
				catch (Exception ex)
				{
					ex.ToString();
				}

				try
				{
					s.Write(CreateLine("Date Completed:", task.DateCompleted.ToString()));
				}
				catch (Exception ex)
				{
					ex.ToString();
				}

				s.Write(Spacer);

				try
				{
					s.Write(CreateLine("Start Date:", task.StartDate.ToString()));
				}
				catch (Exception ex)
				{
					ex.ToString();
				}

				try
				{
					s.Write(CreateLine("Due Date:", task.DueDate.ToString()));
				}
				catch (Exception ex)
				{
					ex.ToString();
				}

				s.Write(Spacer);

				try
				{
					s.Write(CreateLine("Importance:", task.Importance.ToString()));
				}
				catch (Exception ex)
				{
					ex.ToString();
				}

				try
				{
					s.Write(CreateLine("Sensitivity:", task.Sensitivity.ToString()));
				}
				catch (Exception ex)
				{
					ex.ToString();
				}

				try
				{
					s.Write(CreateLine("Categories:", task.Categories));
				}
				catch (Exception ex)
				{
					ex.ToString();
				}

				s.Write(Spacer);

				s.Write(CreateLine("Notes:", task.Body));

				s.WriteLine("</table>");

				s.WriteLine("<hr noshade color=\"#000000\">");

				s.WriteLine("</body>");

				s.WriteLine("</html>");

				s.Flush();


				return s.GetStringBuilder().ToString();
			}
		}
		#endregion Task Code

		#region Contact Code
		public static PrintJobClass ContactPrintJob(OutlookSession session, int index) 
		{
			return ContactPrintJob(session.Contacts.Items[index]);
		}

		public static PrintJobClass ContactPrintJob(Contact contact)
		{
			PrintJobClass pj = new PrintJobClass();

			// The file name and page title come from FileAs rather than from the name parts; a
			// null FileAs gives ".html".
			pj.FileName = contact.FileAs + ".html";
			pj.IconExtension = ".vcf";

			pj.Buffer = System.Text.Encoding.UTF8.GetBytes(ConvertContact(contact));

			return pj;
		}

		/// <summary>
		/// Lays out name and work fields, office and the two addresses, phone numbers in groups,
		/// email addresses, categories, web page and notes. Spacer rows are written even when every
		/// row of a group is empty, so an empty group still leaves a gap.
		/// </summary>
		private static string ConvertContact(Contact contact)
		{
			using (StringWriter s = new StringWriter())
			{
				s.WriteLine("<html>");

				s.WriteLine("<head>");

				if (String2.IsNullOrEmpty(contact.FileAs))
				{
					s.WriteLine("<title>None</title>");
				}
				else
				{
					s.WriteLine("<title>{0}</title>", HtmlEncode(contact.FileAs));
				}
				s.WriteLine("</head>");

				s.WriteLine("<body>");

				if (String2.IsNullOrEmpty(contact.FileAs))
				{
					s.Write("<b>None</b><br>");
				}
				else
				{
					s.Write("<b>{0}</b><br>", HtmlEncode(contact.FileAs));
				}
				s.WriteLine("<hr noshade color=\"#000000\">");

				s.WriteLine("<table border=\"0\" cellpadding=\"0\" cellspacing=\"0\" style=\"border-collapse: collapse\" bordercolor=\"#111111\" width=\"100%\" id=\"AutoNumber1\">");

				s.Write(CreateLine("Last Name:", contact.LastName));

				s.Write(CreateLine("First Name:", contact.FirstName));

				s.Write(CreateLine("Middle Name:", contact.MiddleName));

				s.Write(CreateLine("Suffix:", contact.Suffix));

				s.Write(CreateLine("Title:", contact.Title));

				s.Write(CreateLine("Department:", contact.Department));

				s.Write(CreateLine("Company:", contact.CompanyName));

				s.Write(Spacer);

				s.Write(CreateLine("Office Location:", contact.OfficeLocation));

				// CreateHtmlLine is used because CreateAddressString has already encoded the parts
				// and added <br> tags; CreateLine would escape those tags into visible text.
				s.Write(CreateHtmlLine("Business Address:", CreateAddressString(contact.BusinessAddressStreet,
																			contact.BusinessAddressCity,
																			contact.BusinessAddressState,
																			contact.BusinessAddressPostalCode,
																			contact.BusinessAddressCountry)));

				s.Write(CreateHtmlLine("Home Address:", CreateAddressString(contact.HomeAddressStreet,
																		contact.HomeAddressCity,
																		contact.HomeAddressState,
																		contact.HomeAddressPostalCode,
																		contact.HomeAddressCountry)));

				s.Write(Spacer);

				s.Write(CreateLine("Business Phone:", contact.BusinessTelephoneNumber));

				s.Write(CreateLine("Business Phone 2:", contact.Business2TelephoneNumber));

				s.Write(CreateLine("Business Fax:", contact.BusinessFaxNumber));

				s.Write(CreateLine("Home Phone:", contact.HomeTelephoneNumber));

				s.Write(CreateLine("Home Phone 2:", contact.Home2TelephoneNumber));

				s.Write(CreateLine("Home Fax:", contact.HomeFaxNumber));

				s.Write(Spacer);

				s.Write(CreateLine("Radio Telephone Number:", contact.RadioTelephoneNumber));

				s.Write(Spacer);

				s.Write(CreateLine("Mobile Phone:", contact.MobileTelephoneNumber));
				
				s.Write(CreateLine("Car Phone:", contact.CarTelephoneNumber));
				
				s.Write(CreateLine("Pager:", contact.PagerNumber));

				s.Write(Spacer);

				s.Write(CreateLine("Email 1:", contact.Email1Address));

				s.Write(CreateLine("Email 2:", contact.Email2Address));

				s.Write(CreateLine("Email 3:", contact.Email3Address));

				s.Write(Spacer);

				s.Write(CreateLine("Catagories:", contact.Categories));

				s.Write(Spacer);

				// WebPage is an object rather than a string, so it is checked for null before
				// ToString; its text is then encoded like any other field.
				if (contact.WebPage != null)
				{
					s.Write(CreateLine("Web Page:", contact.WebPage.ToString()));
				}

				s.Write(CreateLine("Notes:", contact.Body));

				s.WriteLine("</table>");

				s.WriteLine("<hr noshade color=\"#000000\">");

				s.WriteLine("</body>");

				s.WriteLine("</html>");

				s.Flush();


				return s.GetStringBuilder().ToString();
			}
		}
		#endregion Contact Code

		#region MessageCode
		/// <summary>
		/// Routes by account name: to the SMS account's inbox when the name matches it, otherwise
		/// to the email account of that name. The index is applied to the chosen inbox and must be
		/// valid there.
		/// </summary>
		public static PrintJobClass GeneralMessagePrintJob(OutlookSession session, string accountname, int index)
		{
			if (IsAnSmsAccount(session, accountname))
			{
				return SmsMessagePrintJob(session.SmsAccount.Inbox[index]);
			}

			return EmailMessagePrintJob(session.EmailAccounts[accountname].Inbox[index]); 
		}

		public static PrintJobClass SmsMessagePrintJob(SmsMessage msg)
		{
			PrintJobClass pj = new PrintJobClass();

			// Only the first 17 characters of the text name the file; a shorter body is used
			// whole, so Substring never runs past the end. A null body counts as empty.
			string body = msg.Body ?? string.Empty;
			pj.FileName = body.Substring(0, Math.Min(17, body.Length)) + ".html";

			pj.Buffer = System.Text.Encoding.UTF8.GetBytes(ConvertSmsMessage(msg));

			return pj;
		}

		public static PrintJobClass EmailMessagePrintJob(EmailMessage msg)
		{
			PrintJobClass pj = new PrintJobClass();

			// A non-empty subject names the file; otherwise the body supplies the name, as it does
			// for SMS.
			if (!String2.IsNullOrEmpty(msg.Subject))
			{
				pj.FileName = msg.Subject + ".html";
			}
			else
			{
				// With no subject, up to the first 17 characters of the body name the file
				// instead; a null body counts as empty.
				string body = msg.BodyText ?? string.Empty;
				pj.FileName = body.Substring(0, Math.Min(17, body.Length)) + ".html";
			}

			pj.Buffer = System.Text.Encoding.UTF8.GetBytes(ConvertEmailMessage(msg));

			return pj;
		}

		/// <summary>
		/// Builds a three-row header table (sender address, received date and a fixed "SMS Message"
		/// subject), a rule, then the body. A missing sender or a failing date read prints "None"
		/// in its cell, so these rows are always present, unlike the CreateLine rows of the other
		/// pages.
		/// </summary>
		private static string ConvertSmsMessage(SmsMessage msg)
		{
			using (StringWriter s = new StringWriter())
			{
				s.WriteLine("<html>");

				s.WriteLine("<head>");
				s.WriteLine("<title>SMS Message</title>");
				s.WriteLine("</head>");

				s.WriteLine("<body>");
				s.WriteLine("<table border=\"0\" cellpadding=\"0\" cellspacing=\"0\" style=\"border-collapse: collapse\" bordercolor=\"#111111\" width=\"100%\" id=\"AutoNumber1\">");
				s.WriteLine("  <tr>");
				s.WriteLine("    <td width=\"10%\" align=\"left\" valign=\"top\">From:</td>");
				if (msg.From == null)
				{
					s.WriteLine("    <td width=\"90%\" align=\"left\" valign=\"top\">None</td>");
				}
				else
				{
					s.WriteLine("    <td width=\"90%\" align=\"left\" valign=\"top\">{0}</td>", HtmlEncode(msg.From.Address));
				}
				s.WriteLine("  </tr>");
				s.WriteLine("  <tr>");
				s.WriteLine("    <td width=\"10%\" align=\"left\" valign=\"top\">Date:</td>");
				try
				{
					s.WriteLine("    <td width=\"90%\" align=\"left\" valign=\"top\">{0}</td>", msg.Received.ToString());
				}
				catch (Exception ex)
				{
					ex.ToString();
					s.WriteLine("    <td width=\"90%\" align=\"left\" valign=\"top\">None</td>");
				}
				s.WriteLine("  </tr>");
				s.WriteLine("  <tr>");
				s.WriteLine("    <td width=\"10%\" align=\"left\" valign=\"top\">Subject:</td>");
				s.WriteLine("    <td width=\"90%\" align=\"left\" valign=\"top\"><b>SMS Message</b></td>");
				s.WriteLine("  </tr>");
				s.WriteLine("</table>");
				s.WriteLine("<hr noshade color=\"#000000\">");
				s.WriteLine("<p>");

				if (msg.Body == null)
				{
					s.WriteLine("None");
				}
				else
				{
					// The body is split into lines, and each line is encoded and ended with <br>
					// so line breaks survive in the HTML: "Hi\nthere" becomes "Hi<br>" then
					// "there<br>". Peek returning -1 marks the end of the text.
					using (StringReader sr = new StringReader(msg.Body))
					{
						while (sr.Peek() != -1)
						{
							s.WriteLine("{0}<br>", HtmlEncode(sr.ReadLine()));
						}
					}
				}

				s.WriteLine("</p>");
				s.WriteLine("<hr noshade color=\"#000000\">");
				s.WriteLine("</body>");

				s.WriteLine("</html>");

				s.Flush();


				return s.GetStringBuilder().ToString();
			}
		}

		/// <summary>
		/// Uses the same header table as SMS but with the real subject, then lists attachment
		/// names, then splits the body into lines. A null subject shows "None"; an empty one leaves
		/// the title and subject cell empty, since only null is tested.
		/// </summary>
		private static string ConvertEmailMessage(EmailMessage msg)
		{
			using (StringWriter s = new StringWriter())
			{
				s.WriteLine("<html>");

				s.WriteLine("<head>");

				if (msg.Subject == null)
				{
					s.WriteLine("<title>None</title>");
				}
				else
				{
					s.WriteLine("<title>{0}</title>", HtmlEncode(msg.Subject));
				}
				s.WriteLine("</head>");

				s.WriteLine("<body>");
				s.WriteLine("<table border=\"0\" cellpadding=\"0\" cellspacing=\"0\" style=\"border-collapse: collapse\" bordercolor=\"#111111\" width=\"100%\" id=\"AutoNumber1\">");
				s.WriteLine("  <tr>");
				s.WriteLine("    <td width=\"10%\" align=\"left\" valign=\"top\">From:</td>");
				if (msg.From == null)
				{
					s.WriteLine("    <td width=\"90%\" align=\"left\" valign=\"top\">None</td>");
				}
				else
				{
					s.WriteLine("    <td width=\"90%\" align=\"left\" valign=\"top\">{0}</td>", HtmlEncode(msg.From.Address));
				}
				s.WriteLine("  </tr>");
				s.WriteLine("  <tr>");
				s.WriteLine("    <td width=\"10%\" align=\"left\" valign=\"top\">Date:</td>");
				try
				{
					s.WriteLine("    <td width=\"90%\" align=\"left\" valign=\"top\">{0}</td>", msg.Received.ToString());
				}
				catch (Exception ex)
				{
					ex.ToString();
					s.WriteLine("    <td width=\"90%\" align=\"left\" valign=\"top\">None</td>");
				}
				s.WriteLine("  </tr>");
				s.WriteLine("  <tr>");
				s.WriteLine("    <td width=\"10%\" align=\"left\" valign=\"top\">Subject:</td>");
				if (msg.Subject == null)
				{
					s.WriteLine("    <td width=\"90%\" align=\"left\" valign=\"top\"><b>None</b></td>");
				}
				else
				{
					s.WriteLine("    <td width=\"90%\" align=\"left\" valign=\"top\"><b>{0}</b></td>", HtmlEncode(msg.Subject));
				}
				s.WriteLine("  </tr>");
				s.WriteLine("</table>");
				s.WriteLine("<hr noshade color=\"#000000\">");

				// The attachment block and its closing rule appear only when there is at least one
				// attachment. Only the names are listed; attachment contents are not included in
				// the page.
				if (msg.Attachments.Count > 0)
				{
					foreach (Attachment att in msg.Attachments)
					{
						s.WriteLine("{0}<br>", HtmlEncode(att.Name));
					}

					s.WriteLine("<hr noshade color=\"#000000\">");
				}

				s.WriteLine("<p>");
				if (msg.BodyText == null)
				{
					s.WriteLine("None");
				}
				else
				{
					using (StringReader sr = new StringReader(msg.BodyText))
					{
						while (sr.Peek() != -1)
						{
							s.WriteLine("{0}<br>", HtmlEncode(sr.ReadLine()));
						}
					}
				}
				s.WriteLine("</p>");

				s.WriteLine("<hr noshade color=\"#000000\">");
				s.WriteLine("</body>");

				s.WriteLine("</html>");

				s.Flush();


				return s.GetStringBuilder().ToString();
			}
		}
		#endregion MessageCode
	} // end class
} // end namespace
