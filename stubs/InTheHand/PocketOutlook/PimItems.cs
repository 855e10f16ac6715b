// Stand-in for the Pocket Outlook store's appointments, contacts and tasks
// (InTheHand.WindowsMobile.PocketOutlook): items read from the POOM_STORE file, with the members
// that ActivePrint and ActivePrint_SP call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace InTheHand.WindowsMobile.PocketOutlook
{
	public enum Sensitivity
	{
		Normal,
		Personal,
		Private,
		Confidential
	}

	public enum Importance
	{
		Normal,
		Low,
		High
	}

	/// <summary>
	/// An appointment, contact or task.
	/// </summary>
	public abstract class PimItem : StoreItem
	{
		internal PimItem(XmlElement e) : base(e)
		{
		}

		public string Body
		{
			get { return Get("Body"); }
		}

		public string Categories
		{
			get { return Get("Categories"); }
		}

		/// <summary>
		/// The device's own item screen: here a plain message box with the item's fields.
		/// </summary>
		public void ShowDialog()
		{
			using (StringWriter s = new StringWriter())
			{
				foreach (KeyValuePair<string, string> field in Fields)
				{
					s.WriteLine("{0}: {1}", field.Key, field.Value);
				}
				// The box only lists the stored fields in file order, and its result is dropped,
				// so nothing done in it changes the item.
				MessageBox.Show(s.ToString(), GetType().Name);
			}
		}
	}

	public class Appointment : PimItem
	{
		internal Appointment(XmlElement e) : base(e)
		{
		}

		public string Subject { get { return Get("Subject"); } }
		public string Location { get { return Get("Location"); } }
		public Sensitivity Sensitivity { get { return Get<Sensitivity>("Sensitivity"); } }
		public bool AllDayEvent { get { return Get<bool>("AllDayEvent"); } }
		public DateTime Start { get { return Get<DateTime>("Start"); } }
		public DateTime End { get { return Get<DateTime>("End"); } }

		public TimeSpan Duration
		{
			// In this stub a missing Start or End field reads as DateTime.MinValue, so an item
			// holding only End gives a Duration reaching back to year 1, whereas an appointment on
			// the device always carries both times.
			get { return End - Start; }
		}
	}

	public class Task : PimItem
	{
		internal Task(XmlElement e) : base(e)
		{
		}

		public string Subject { get { return Get("Subject"); } }
		public bool Complete { get { return Get<bool>("Complete"); } }
		public DateTime DateCompleted { get { return Get<DateTime>("DateCompleted"); } }
		public DateTime StartDate { get { return Get<DateTime>("StartDate"); } }
		public DateTime DueDate { get { return Get<DateTime>("DueDate"); } }
		public Importance Importance { get { return Get<Importance>("Importance"); } }
		public Sensitivity Sensitivity { get { return Get<Sensitivity>("Sensitivity"); } }
	}

	public class Contact : PimItem
	{
		internal Contact(XmlElement e) : base(e)
		{
		}

		public string FileAs { get { return Get("FileAs"); } }
		public string LastName { get { return Get("LastName"); } }
		public string FirstName { get { return Get("FirstName"); } }
		public string MiddleName { get { return Get("MiddleName"); } }
		public string Suffix { get { return Get("Suffix"); } }
		public string Title { get { return Get("Title"); } }
		public string Department { get { return Get("Department"); } }
		public string CompanyName { get { return Get("CompanyName"); } }
		public string OfficeLocation { get { return Get("OfficeLocation"); } }
		public string BusinessAddressStreet { get { return Get("BusinessAddressStreet"); } }
		public string BusinessAddressCity { get { return Get("BusinessAddressCity"); } }
		public string BusinessAddressState { get { return Get("BusinessAddressState"); } }
		public string BusinessAddressPostalCode { get { return Get("BusinessAddressPostalCode"); } }
		public string BusinessAddressCountry { get { return Get("BusinessAddressCountry"); } }
		public string HomeAddressStreet { get { return Get("HomeAddressStreet"); } }
		public string HomeAddressCity { get { return Get("HomeAddressCity"); } }
		public string HomeAddressState { get { return Get("HomeAddressState"); } }
		public string HomeAddressPostalCode { get { return Get("HomeAddressPostalCode"); } }
		public string HomeAddressCountry { get { return Get("HomeAddressCountry"); } }
		public string BusinessTelephoneNumber { get { return Get("BusinessTelephoneNumber"); } }
		public string Business2TelephoneNumber { get { return Get("Business2TelephoneNumber"); } }
		public string BusinessFaxNumber { get { return Get("BusinessFaxNumber"); } }
		public string HomeTelephoneNumber { get { return Get("HomeTelephoneNumber"); } }
		public string Home2TelephoneNumber { get { return Get("Home2TelephoneNumber"); } }
		public string HomeFaxNumber { get { return Get("HomeFaxNumber"); } }
		public string RadioTelephoneNumber { get { return Get("RadioTelephoneNumber"); } }
		public string MobileTelephoneNumber { get { return Get("MobileTelephoneNumber"); } }
		public string CarTelephoneNumber { get { return Get("CarTelephoneNumber"); } }
		public string PagerNumber { get { return Get("PagerNumber"); } }
		public string Email1Address { get { return Get("Email1Address"); } }
		public string Email2Address { get { return Get("Email2Address"); } }
		public string Email3Address { get { return Get("Email3Address"); } }

		/// <summary>
		/// Null when the contact has no web page.
		/// </summary>
		public Uri WebPage
		{
			get
			{
				string page = Get("WebPage");
				return page == null ? null : new Uri(page);
			}
		}
	}

	/// <summary>
	/// The items of one folder, in store order.
	/// </summary>
	public abstract class PimItemCollection : IEnumerable
	{
		internal List<PimItem> Items = new List<PimItem>();

		internal void Add(PimItem item)
		{
			Items.Add(item);
		}

		public IEnumerator GetEnumerator()
		{
			return Items.GetEnumerator();
		}
	}

	public class AppointmentCollection : PimItemCollection
	{
		public Appointment this[int index] { get { return (Appointment)Items[index]; } }
	}

	public class ContactCollection : PimItemCollection
	{
		public Contact this[int index] { get { return (Contact)Items[index]; } }
	}

	public class TaskCollection : PimItemCollection
	{
		public Task this[int index] { get { return (Task)Items[index]; } }
	}

	public class AppointmentFolder
	{
		private AppointmentCollection _items = new AppointmentCollection();
		public AppointmentCollection Items { get { return _items; } }
	}

	public class ContactFolder
	{
		private ContactCollection _items = new ContactCollection();
		public ContactCollection Items { get { return _items; } }
	}

	public class TaskFolder
	{
		private TaskCollection _items = new TaskCollection();
		public TaskCollection Items { get { return _items; } }
	}
}
