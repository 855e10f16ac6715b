// Stand-in for the device's Pocket Outlook store (InTheHand.WindowsMobile.PocketOutlook), which
// can't be had here. The store is the XML file named by POOM_STORE (missing or unset: an empty
// store). Only the members that ActivePrint and ActivePrint_SP call are written.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace InTheHand.WindowsMobile.PocketOutlook
{
	/// <summary>
	/// A session on the store. The store file is read once, when the session opens; every list keeps
	/// the order of the file.
	/// </summary>
	public class OutlookSession : IDisposable
	{
		private AppointmentFolder _appointments = new AppointmentFolder();
		private ContactFolder _contacts = new ContactFolder();
		private TaskFolder _tasks = new TaskFolder();
		private EmailAccountCollection _emailAccounts = new EmailAccountCollection();
		private SmsAccount _smsAccount = null;

		public OutlookSession()
		{
			string path = Environment.GetEnvironmentVariable("POOM_STORE");
			if (String.IsNullOrEmpty(path) || !File.Exists(path))
			{
				return;
			}

			XmlDocument doc = new XmlDocument();
			doc.Load(path);
			foreach (XmlElement e in ChildElements(doc.DocumentElement))
			{
				switch (e.Name)
				{
					case "Appointment":
						_appointments.Items.Add(new Appointment(e));
						break;
					case "Contact":
						_contacts.Items.Add(new Contact(e));
						break;
					case "Task":
						_tasks.Items.Add(new Task(e));
						break;
					case "EmailAccount":
						_emailAccounts.Add(new EmailAccount(e));
						break;
					case "SmsAccount":
						_smsAccount = new SmsAccount(e);
						break;
				}
			}
		}

		internal static IEnumerable<XmlElement> ChildElements(XmlElement parent)
		{
			foreach (XmlNode n in parent.ChildNodes)
			{
				if (n is XmlElement)
				{
					yield return (XmlElement)n;
				}
			}
		}

		public AppointmentFolder Appointments
		{
			get { return _appointments; }
		}

		public ContactFolder Contacts
		{
			get { return _contacts; }
		}

		public TaskFolder Tasks
		{
			get { return _tasks; }
		}

		public EmailAccountCollection EmailAccounts
		{
			get { return _emailAccounts; }
		}

		/// <summary>
		/// Null when the store holds no SMS account.
		/// </summary>
		public SmsAccount SmsAccount
		{
			get { return _smsAccount; }
		}

		public void Dispose()
		{
		}
	}

	/// <summary>
	/// A stored item: its fields are the child elements of its XML element, by name, in file order.
	/// </summary>
	public abstract class StoreItem
	{
		internal List<KeyValuePair<string, string>> Fields = new List<KeyValuePair<string, string>>();

		internal StoreItem(XmlElement e)
		{
			foreach (XmlElement field in OutlookSession.ChildElements(e))
			{
				Fields.Add(new KeyValuePair<string, string>(field.Name, field.InnerText));
			}
		}

		internal string Get(string name)
		{
			foreach (KeyValuePair<string, string> field in Fields)
			{
				if (field.Key == name)
				{
					return field.Value;
				}
			}
			return null;
		}

		// Dates, flags and choices are written in the file as invariant text (2026-12-14T09:30,
		// true, High); an absent field reads as the type's default.
		internal T Get<T>(string name)
		{
			string text = Get(name);
			if (text == null)
			{
				return default(T);
			}
			if (typeof(T).IsEnum)
			{
				return (T)Enum.Parse(typeof(T), text, true);
			}
			return (T)Convert.ChangeType(text, typeof(T), System.Globalization.CultureInfo.InvariantCulture);
		}
	}
}
