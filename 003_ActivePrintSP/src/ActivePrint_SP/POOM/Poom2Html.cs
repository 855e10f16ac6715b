/*
 * Turns Pocket Outlook items (appointments, tasks, contacts, SMS and e-mail messages) into
 * standalone HTML pages and wraps each page's UTF-8 bytes, with a file name, in a
 * PrintQueueClass.PrintJobClass. Each item type has a public entry that builds the job and a
 * private Convert method that writes the page into a StringWriter. The overloads taking a session
 * and an index first look the item up in the matching session collection. Appointment, task and
 * contact pages share the two-column rows made by CreateLine, CreateHtmlLine and Spacer. Message
 * pages write their own header rows and split the body into lines. Text from the items is
 * HTML-encoded before it enters the markup, and property reads that can throw are wrapped so a
 * failing field drops only its own row.
 */
using System;
using System.Text;
using System.IO;

using ActivePrint_SP.ActivePrintCore;
using InTheHand;
using InTheHand.WindowsMobile.PocketOutlook;

namespace ActivePrint_SP.POOM
{
    /// <summary>
    /// Holds only static members and no fields, so calls share no state and can be made in any
    /// order.
    /// </summary>
    class Poom2Html
    {

        #region Utilities
        /// <summary>
        /// Escapes only &amp;, &lt;, &gt; and the double quote. The ampersand is replaced first so
        /// the entities made by the later replacements are not escaped again; for example "A&lt;B
        /// &amp; C" becomes "A&amp;lt;B &amp;amp; C". Null is returned as null, which callers
        /// either test for or let string formatting print as nothing.
        /// </summary>
        private static string HtmlEncode(string text)
        {
            if (text == null)
                return null;

            return text.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("\"", "&quot;");
        }

        /// <summary>
        /// Use this for plain text values: it encodes first and then builds the row, so a value
        /// like "R&amp;D" prints as written.
        /// </summary>
        private static string CreateLine(string title, string val)
        {
            return CreateHtmlLine(title, HtmlEncode(val));
        }

        /// <summary>
        /// Inserts the value unescaped, so the caller must pass text that is already HTML. Returns
        /// one table row with the bold title in the 25% column and the value in the 75% column.
        /// </summary>
        private static string CreateHtmlLine(string title, string val)
        {
            // A null or empty value yields no row at all, so fields a record lacks disappear from
            // the printout instead of showing an empty label.
            if (String2.IsNullOrEmpty(val))
                return string.Empty;

            using (StringWriter sw = new StringWriter())
            {
                sw.WriteLine("  <tr>");
                sw.WriteLine("    <td width=\"25%\" align=\"left\" valign=\"top\"><b>{0}</b></td>", title);
                sw.WriteLine("    <td width=\"75%\" align=\"left\" valign=\"top\">{0}</td>", val);
                sw.WriteLine("  </tr>");
                sw.Flush();
                return sw.GetStringBuilder().ToString();
            }
        }

        /// <summary>
        /// A blank row with a non-breaking space in each cell, used to leave gaps between field
        /// groups. It is rebuilt on every read and written whether or not the rows around it were
        /// emitted, so a sparse record can show several gaps in a row.
        /// </summary>
        private static string Spacer
        {
            get
            {
                using (StringWriter sw = new StringWriter())
                {
                    sw.WriteLine("  <tr>");
                    sw.WriteLine("    <td width=\"25%\" align=\"left\" valign=\"top\">&nbsp;</td>");
                    sw.WriteLine("    <td width=\"75%\" align=\"left\" valign=\"top\">&nbsp;</td>");
                    sw.WriteLine("  </tr>");
                    sw.Flush();
                    return sw.GetStringBuilder().ToString();
                }
            }
        }

        /// <summary>
        /// Builds a three-line address: street, then "city, state postalcode", then country, each
        /// part encoded and each line ended with &lt;br&gt;.
        /// </summary>
        private static string CreateAddressString(string street, string city, string state, string postalcode, string country)
        {
            try
            {
                // When all five parts are empty there is no address, and the empty result makes
                // CreateHtmlLine skip the row.
                if (String2.IsNullOrEmpty(street) && String2.IsNullOrEmpty(city) && String2.IsNullOrEmpty(state) && String2.IsNullOrEmpty(postalcode) && String2.IsNullOrEmpty(country))
                    return string.Empty;

                using (StringWriter sw = new StringWriter())
                {
                    // A missing part leaves a gap rather than being removed, because HtmlEncode
                    // returns null and formatting prints null as nothing. For example, city
                    // "Springfield" alone gives the lines "<br>", "Springfield,  <br>" and "<br>".
                    sw.WriteLine("{0}<br>", HtmlEncode(street));
                    sw.WriteLine("{0}, {1} {2}<br>", HtmlEncode(city), HtmlEncode(state), HtmlEncode(postalcode));
                    sw.WriteLine("{0}<br>", HtmlEncode(country));
                    sw.Flush();

                    if (sw.GetStringBuilder().Length > 17)
                        return sw.GetStringBuilder().ToString();
                    else
                        return string.Empty;
                }
            }
            catch (Exception e)
            {
                e.ToString();
                // Any exception while building becomes an empty string, which drops the address
                // row instead of stopping the whole contact page.
                return string.Empty;
            }
        }

        /// <summary>
        /// Compares the session's SMS account name with accountname using ordinal, case-sensitive
        /// string equality.
        /// </summary>
        private static bool IsAnSmsAccount(OutlookSession session, string accountname)
        {
            try
            {
                if (session.SmsAccount.Name == accountname)
                    return true;

                return false;
            }
            catch (Exception e)
            {
                e.ToString();
                // If reading the SMS account throws, the name is treated as not SMS, so
                // GeneralMessagePrintJob goes on to look it up among the e-mail accounts.
                return false;
            }
        }
        #endregion

        #region Appointment Print Job
        public static PrintQueueClass.PrintJobClass AppointmentPrintJob(OutlookSession session, int index)
        {
            // Takes the appointment at that position in the session's appointment collection and
            // passes it to the overload below; the index is used as given.
            return AppointmentPrintJob(session.Appointments.Items[index]);
        }

        public static PrintQueueClass.PrintJobClass AppointmentPrintJob(Appointment appt)
        {
            PrintQueueClass.PrintJobClass pjc = new PrintQueueClass.PrintJobClass();
            // A null subject concatenates as empty, giving the file name ".html". The subject is
            // neither encoded nor shortened here.
            pjc.FileName = appt.Subject + ".html";
            pjc.IconExtension = ".vcs";
            // The page is stored as UTF-8, so any character outside ASCII takes more than one
            // byte.
            pjc.Buffer = Encoding.UTF8.GetBytes(ConvertAppointment(appt));
            return pjc;
        }

        private static string ConvertAppointment(Appointment appt)
        {
            using (StringWriter sw = new StringWriter())
            {
                sw.WriteLine("<html>");
                sw.WriteLine("<head>");

                // The title and the bold heading both fall back to "None" when the subject is null
                // or empty.
                if (String2.IsNullOrEmpty(appt.Subject))
                    sw.WriteLine("<title>None</title>");
                else
                    sw.WriteLine("<title>{0}</title>", HtmlEncode(appt.Subject));

                sw.WriteLine("</head>");
                sw.WriteLine("<body>");

                if (String2.IsNullOrEmpty(appt.Subject))
                    sw.Write("<b>None</b><br>");
                else
                    sw.Write("<b>{0}</b><br>", HtmlEncode(appt.Subject));

                sw.Write("<hr noshade color=\"#000000\">");
                sw.Write("<table border=\"0\" cellpadding=\"0\" cellspacing=\"0\" style=\"border-collapse: collapse\" bordercolor=\"#111111\" width=\"100%\" id=\"AutoNumber1\">");

                sw.Write(CreateLine("Location:", appt.Location));

                // Each read that can throw has its own try block, so a failing property loses only
                // its row and the rest of the page is still written.
                try
                {
                    sw.Write(CreateLine("Sensitivity:", appt.Sensitivity.ToString()));
                }
                catch (Exception e)
                {
                    e.ToString();
                }

                sw.Write(Spacer);

                try
                {
                    sw.Write(CreateLine("Start:", appt.Start.ToString()));
                }
                catch (Exception e)
                {
                    e.ToString();
                }

                try
                {
                    sw.WriteLine(CreateLine("All Day Event:", appt.AllDayEvent.ToString()));
                }
                catch (Exception e)
                {
                    e.ToString();
                }

                try
                {
                    // Duration is printed as a number of minutes with no unit; for example, a
                    // one-and-a-half-hour appointment shows "90".
                    sw.Write(CreateLine("Duration:", appt.Duration.TotalMinutes.ToString()));
                }
                catch (Exception e)
                {
                    e.ToString();
                }

                try
                {
                    sw.Write(CreateLine("End:", appt.End.ToString()));
                }
                catch (Exception e)
                {
                    e.ToString();
                }

                sw.Write(Spacer);

                // Categories and Notes are read outside any try block, so an exception from them
                // reaches the caller of AppointmentPrintJob.
                sw.WriteLine(CreateLine("Categories:", appt.Categories));
                sw.Write(Spacer);
                sw.Write(CreateLine("Notes:", appt.Body));

                // The closing tags follow even when no rows were written, so an item without
                // fields still yields a page with its heading and an empty table.
                sw.WriteLine("</table>");
                sw.WriteLine("<hr noshade color=\"#000000\">");
                sw.WriteLine("</body>");
                sw.WriteLine("</html>");
                sw.Flush();
                return sw.GetStringBuilder().ToString();
            }
        }
        #endregion

        #region Task Print Job
        public static PrintQueueClass.PrintJobClass TaskPrintJob(OutlookSession session, int index)
        {
            // Takes the task at that position in the session's task collection; the index is used
            // as given.
            return TaskPrintJob(session.Tasks.Items[index]);
        }

        public static PrintQueueClass.PrintJobClass TaskPrintJob(Task task)
        {
            PrintQueueClass.PrintJobClass pjc = new PrintQueueClass.PrintJobClass();
            // Unlike appointments and contacts, no IconExtension is set, so the job keeps whatever
            // value PrintJobClass starts with.
            pjc.FileName = task.Subject + ".html";
            pjc.Buffer = Encoding.UTF8.GetBytes(ConvertTask(task));
            return pjc;
        }

        private static string ConvertTask(Task task)
        {
            using (StringWriter sw = new StringWriter())
            {
                sw.WriteLine("<html>");
                sw.WriteLine("<head>");

                if (String2.IsNullOrEmpty(task.Subject))
                    sw.WriteLine("<title>None</title>");
                else
                    sw.WriteLine("<title>{0}</title>", HtmlEncode(task.Subject));

                sw.WriteLine("</head>");
                sw.WriteLine("<body>");

                if (String2.IsNullOrEmpty(task.Subject))
                    sw.Write("<b>None</b><br>");
                else
                    sw.Write("<b>{0}</b><br>", HtmlEncode(task.Subject));

                sw.Write("<hr noshade color=\"#000000\">");
                sw.Write("<table border=\"0\" cellpadding=\"0\" cellspacing=\"0\" style=\"border-collapse: collapse\" bordercolor=\"#111111\" width=\"100%\" id=\"AutoNumber1\">");

                // The rows follow in groups: completion, then the start and due dates, then
                // importance, sensitivity and categories. Spacers separate the groups, and each
                // read is guarded as in ConvertAppointment.
                try
                {
                    sw.Write(CreateLine("Complete:", task.Complete.ToString()));
                }
                catch (Exception e)
                {
                    e.ToString();
                }

                try
                {
                    sw.Write(CreateLine("Date Completed:", task.DateCompleted.ToString()));
                }
                catch (Exception e)
                {
                    e.ToString();
                }

                sw.Write(Spacer);

                try
                {
                    sw.Write(CreateLine("Start Date:", task.StartDate.ToString()));
                }
                catch (Exception e)
                {
                    e.ToString();
                }

                try
                {
                    sw.Write(CreateLine("Due Date:", task.DueDate.ToString()));
                }
                catch (Exception e)
                {
                    e.ToString();
                }

                sw.Write(Spacer);

                try
                {
                    sw.Write(CreateLine("Importance:", task.Importance.ToString()));
                }
                catch (Exception e)
                {
                    e.ToString();
                }

                try
                {
                    sw.Write(CreateLine("Sensitivity:", task.Sensitivity.ToString()));
                }
                catch (Exception e)
                {
                    e.ToString();
                }

                try
                {
                    sw.Write(CreateLine("Categories:", task.Categories));
                }
                catch (Exception e)
                {
                    e.ToString();
                }

                sw.Write(Spacer);
                // Body is read unguarded, so an exception here reaches the caller.
                sw.Write(CreateLine("Notes:", task.Body));

                sw.WriteLine("</table>");
                sw.WriteLine("<hr noshade color=\"#000000\">");
                sw.WriteLine("</body>");
                sw.WriteLine("</html>");
                sw.Flush();
                return sw.GetStringBuilder().ToString();
            }
        }
        #endregion

        #region Contact Print Job
        public static PrintQueueClass.PrintJobClass ContactPrintJob(OutlookSession session, int index)
        {
            // Takes the contact at that position in the session's contact collection; the index is
            // used as given.
            return ContactPrintJob(session.Contacts.Items[index]);
        }

        public static PrintQueueClass.PrintJobClass ContactPrintJob(Contact contact)
        {
            PrintQueueClass.PrintJobClass pjc = new PrintQueueClass.PrintJobClass();
            // The file name comes from FileAs, the same value used for the page title and heading,
            // and a null FileAs gives ".html".
            pjc.FileName = contact.FileAs + ".html";
            pjc.IconExtension = ".vcf";
            pjc.Buffer = Encoding.UTF8.GetBytes(ConvertContact(contact));
            return pjc;
        }

        private static string ConvertContact(Contact contact)
        {
            using (StringWriter sw = new StringWriter())
            {
                sw.WriteLine("<html>");
                sw.WriteLine("<head>");

                if (String2.IsNullOrEmpty(contact.FileAs))
                    sw.WriteLine("<title>None</title>");
                else
                    sw.WriteLine("<title>{0}</title>", HtmlEncode(contact.FileAs));

                sw.WriteLine("</head>");
                sw.WriteLine("<body>");

                if (String2.IsNullOrEmpty(contact.FileAs))
                    sw.Write("<b>None</b><br>");
                else
                    sw.Write("<b>{0}</b><br>", HtmlEncode(contact.FileAs));

                sw.WriteLine("<hr noshade color=\"#000000\">");
                sw.WriteLine("<table border=\"0\" cellpadding=\"0\" cellspacing=\"0\" style=\"border-collapse: collapse\" bordercolor=\"#111111\" width=\"100%\" id=\"AutoNumber1\">");

                sw.Write(CreateLine("Last Name:", contact.LastName));
                sw.Write(CreateLine("First Name:", contact.FirstName));
                sw.Write(CreateLine("Middle Name:", contact.MiddleName));

                sw.Write(CreateLine("Suffix:", contact.Suffix));
                sw.Write(CreateLine("Title:", contact.Title));
                sw.Write(CreateLine("Department:", contact.Department));
                sw.Write(CreateLine("Company:", contact.CompanyName));

                sw.Write(Spacer);

                sw.Write(CreateLine("Office Location:", contact.OfficeLocation));
                // The addresses go through CreateHtmlLine rather than CreateLine, because
                // CreateAddressString has already encoded its parts and added <br> tags that
                // CreateLine would escape.
                sw.Write(CreateHtmlLine("Business Address:", CreateAddressString(contact.BusinessAddressStreet, contact.BusinessAddressCity, contact.BusinessAddressState, contact.BusinessAddressPostalCode, contact.BusinessAddressCountry)));
                sw.Write(CreateHtmlLine("Home Address:", CreateAddressString(contact.HomeAddressStreet, contact.HomeAddressCity, contact.HomeAddressState, contact.HomeAddressPostalCode, contact.HomeAddressCountry)));

                sw.Write(Spacer);

                sw.Write(CreateLine("Business Phone:", contact.BusinessTelephoneNumber));
                sw.Write(CreateLine("Business Phone 2:", contact.Business2TelephoneNumber));
                sw.Write(CreateLine("Business Fax:", contact.BusinessFaxNumber));
                sw.Write(CreateLine("Home Phone:", contact.HomeTelephoneNumber));
                sw.Write(CreateLine("Home Phone 2:", contact.Home2TelephoneNumber));
                sw.Write(CreateLine("Home Fax:", contact.HomeFaxNumber));

                sw.Write(Spacer);

                sw.Write(CreateLine("Radio Telephone Number:", contact.RadioTelephoneNumber));
                
                sw.Write(Spacer);

                sw.Write(CreateLine("Mobile Phone:", contact.MobileTelephoneNumber));
                sw.Write(CreateLine("Car Phone:", contact.CarTelephoneNumber));
                sw.Write(CreateLine("Pager:", contact.PagerNumber));

                sw.Write(Spacer);

                sw.Write(CreateLine("Email 1:", contact.Email1Address));
                sw.Write(CreateLine("Email 2:", contact.Email2Address));
                sw.Write(CreateLine("Email 3:", contact.Email3Address));

                sw.Write(Spacer);

                sw.Write(CreateLine("Catagories:", contact.Categories));

                sw.Write(Spacer);

                // WebPage is turned into text with ToString, so null is tested first; any other
                // value is encoded and printed like the other fields.
                if(contact.WebPage != null)
                    sw.Write(CreateLine("Web Page:", contact.WebPage.ToString()));

                sw.Write(CreateLine("Notes:", contact.Body));

                sw.WriteLine("</table>");
                sw.WriteLine("<hr noshade color=\"#000000\">");
                sw.WriteLine("</body>");
                sw.WriteLine("</html>");
                sw.Flush();
                return sw.GetStringBuilder().ToString();
            }
        }
        #endregion

        #region GeneralMessage Print Job
        /// <summary>
        /// An account name matching the SMS account reads from the SMS inbox. Any other name is
        /// looked up among the e-mail accounts.
        /// </summary>
        public static PrintQueueClass.PrintJobClass GeneralMessagePrintJob(OutlookSession session, string accountname, int index)
        {
            // The same index is applied to whichever inbox is chosen, so it must be a position in
            // that account's inbox. An e-mail account is found by name through EmailAccounts.
            if(IsAnSmsAccount(session, accountname))
                return SmsMessagePrintJob(session.SmsAccount.Inbox[index]);
            else
                return EmailMessagePrintJob(session.EmailAccounts[accountname].Inbox[index]);
        }
        #endregion

        #region Sms Message Print Job
        public static PrintQueueClass.PrintJobClass SmsMessagePrintJob(SmsMessage msg)
        {
            PrintQueueClass.PrintJobClass pjc = new PrintQueueClass.PrintJobClass();
            // The file name is at most the first 17 characters of the body, for example "Meet at
            // the cafe " + ".html". A null body counts as empty.
            string body = msg.Body ?? string.Empty;
            pjc.FileName = body.Substring(0, Math.Min(17, body.Length)) + ".html";
            pjc.Buffer = Encoding.UTF8.GetBytes(ConvertSmsMessage(msg));
            return pjc;
        }
        #endregion

        #region Email Message Print Job
        public static PrintQueueClass.PrintJobClass EmailMessagePrintJob(EmailMessage msg)
        {
            PrintQueueClass.PrintJobClass pjc = new PrintQueueClass.PrintJobClass();
            // Falls back to the first 17 characters of the body text when the subject is null or
            // empty; a null body text counts as empty.
            string body = msg.BodyText ?? string.Empty;
            if (!String2.IsNullOrEmpty(msg.Subject))
                pjc.FileName = msg.Subject + ".html";
            else
                pjc.FileName = body.Substring(0, Math.Min(17, body.Length)) + ".html";
            pjc.Buffer = Encoding.UTF8.GetBytes(ConvertEmailMessage(msg));
            return pjc;
        }
        #endregion

        #region Sms To Html Conversion
        /// <summary>
        /// Writes a fixed header table (From, Date and a constant "SMS Message" subject), then a
        /// rule, then the body one line at a time, then a closing rule.
        /// </summary>
        private static string ConvertSmsMessage(SmsMessage msg)
        {
            using (StringWriter sw = new StringWriter())
            {
                sw.WriteLine("<html>");
                sw.WriteLine("<head>");
                sw.WriteLine("<title>SMS Message</title>");
                sw.WriteLine("</head>");
                sw.WriteLine("<body>");

                sw.WriteLine("<table border=\"0\" cellpadding=\"0\" cellspacing=\"0\" style=\"border-collapse: collapse\" bordercolor=\"#111111\" width=\"100%\" id=\"AutoNumber1\">");
                
                sw.WriteLine("  <tr>");
                sw.WriteLine("    <td width=\"10%\" align=\"left\" valign=\"top\">From:</td>");

                // A missing sender prints "None"; otherwise only the sender's Address is shown,
                // encoded.
                if(msg.From == null)
                    sw.WriteLine("    <td width=\"90%\" align=\"left\" valign=\"top\">None</td>");
                else
                    sw.WriteLine("    <td width=\"90%\" align=\"left\" valign=\"top\">{0}</td>", HtmlEncode(msg.From.Address));

                sw.WriteLine("  </tr>");
                sw.WriteLine("  <tr>");

                sw.WriteLine("    <td width=\"10%\" align=\"left\" valign=\"top\">Date:</td>");

                // If reading Received throws, the Date cell is still written with "None", so the
                // row keeps both of its cells.
                try
                {
                    sw.WriteLine("    <td width=\"90%\" align=\"left\" valign=\"top\">{0}</td>", msg.Received.ToString());
                }
                catch (Exception e)
                {
                    e.ToString();
                    sw.WriteLine("    <td width=\"90%\" align=\"left\" valign=\"top\">None</td>");
                }

                sw.WriteLine("  </tr>");
                sw.WriteLine("  <tr>");
                sw.WriteLine("    <td width=\"10%\" align=\"left\" valign=\"top\">Subject:</td>");
                sw.WriteLine("    <td width=\"90%\" align=\"left\" valign=\"top\"><b>SMS Message</b></td>");
                sw.WriteLine("  </tr>");
                sw.WriteLine("</table>");

                sw.WriteLine("<hr noshade color=\"#000000\">");
                sw.WriteLine("<p>");

                // A null body prints "None". An empty body prints nothing between the paragraph
                // tags, because Peek returns -1 at once.
                if (msg.Body == null)
                    sw.WriteLine("None");
                else
                {
                    using(StringReader sr = new StringReader(msg.Body))
                    {
                        // Splits the body on line breaks and ends each line with <br>, so
                        // "Hi\r\nBye\r\n" gives "Hi<br>" and "Bye<br>". The trailing break adds no
                        // empty line, because Peek returns -1 after the last ReadLine.
                        while (sr.Peek() != -1)
                        {
                            sw.WriteLine("{0}<br>", HtmlEncode(sr.ReadLine()));
                        }
                    }
                }

                sw.WriteLine("</p>");
                sw.WriteLine("<hr noshade color=\"#000000\">");
                sw.WriteLine("</body>");
                sw.WriteLine("</html>");
                
                sw.Flush();
                return sw.GetStringBuilder().ToString();
            }
        }
        #endregion

        #region Email To Html Conversion
        /// <summary>
        /// Uses the same layout as the SMS page, but with the message's own subject and, between
        /// two rules, an optional list of attachment names.
        /// </summary>
        private static string ConvertEmailMessage(EmailMessage msg)
        {
            using (StringWriter sw = new StringWriter())
            {
                sw.WriteLine("<html>");
                sw.WriteLine("<head>");

                // Only null counts as missing here, so an empty subject gives an empty title and
                // heading rather than "None". EmailMessagePrintJob, by contrast, also treats an
                // empty subject as missing when choosing the file name.
                if (msg.Subject == null)
                    sw.WriteLine("<title>None</title>");
                else
                    sw.WriteLine("<title>{0}</title>", HtmlEncode(msg.Subject));

                sw.WriteLine("</head>");
                sw.WriteLine("<body>");

                sw.WriteLine("<table border=\"0\" cellpadding=\"0\" cellspacing=\"0\" style=\"border-collapse: collapse\" bordercolor=\"#111111\" width=\"100%\" id=\"AutoNumber1\">");

                sw.WriteLine("  <tr>");
                sw.WriteLine("    <td width=\"10%\" align=\"left\" valign=\"top\">From:</td>");

                if(msg.From == null)
                    sw.WriteLine("    <td width=\"90%\" align=\"left\" valign=\"top\">None</td>");
                else
                    sw.WriteLine("    <td width=\"90%\" align=\"left\" valign=\"top\">{0}</td>", HtmlEncode(msg.From.Address));
                
                sw.WriteLine("  </tr>");
                sw.WriteLine("  <tr>");
                sw.WriteLine("    <td width=\"10%\" align=\"left\" valign=\"top\">Date:</td>");

                try
                {
                    sw.WriteLine("    <td width=\"90%\" align=\"left\" valign=\"top\">{0}</td>", msg.Received.ToString());
                }
                catch (Exception e)
                {
                    e.ToString();
                    sw.WriteLine("    <td width=\"90%\" align=\"left\" valign=\"top\">None</td>");
                }

                sw.WriteLine("  </tr>");
                sw.WriteLine("  <tr>");
                sw.WriteLine("    <td width=\"10%\" align=\"left\" valign=\"top\">Subject:</td>");

                if (msg.Subject == null)
                    sw.WriteLine("    <td width=\"90%\" align=\"left\" valign=\"top\"><b>None</b></td>");
                else
                    sw.WriteLine("    <td width=\"90%\" align=\"left\" valign=\"top\"><b>{0}</b></td>", HtmlEncode(msg.Subject));
                
                sw.WriteLine("  </tr>");
                sw.WriteLine("</table>");

                sw.WriteLine("<hr noshade color=\"#000000\">");

                // Attachment names are listed one per line, encoded, and the extra rule is written
                // only when there is at least one attachment.
                if (msg.Attachments.Count > 0)
                {
                    foreach (Attachment att in msg.Attachments)
                    {
                        sw.WriteLine("{0}<br>", HtmlEncode(att.Name));
                    }
                    sw.WriteLine("<hr noshade color=\"#000000\">");
                }

                sw.WriteLine("<p>");

                // The body is split into lines the same way as in ConvertSmsMessage.
                if (msg.BodyText == null)
                    sw.WriteLine("None");
                else
                {
                    using(StringReader sr = new StringReader(msg.BodyText))
                    {
                        while (sr.Peek() != -1)
                        {
                            sw.WriteLine("{0}<br>", HtmlEncode(sr.ReadLine()));
                        }
                    }
                }

                sw.WriteLine("</p>");
                sw.WriteLine("<hr noshade color=\"#000000\">");
                sw.WriteLine("</body>");
                sw.WriteLine("</html>");
                
                sw.Flush();
                return sw.GetStringBuilder().ToString();
            }
        }
        #endregion
    }
}
