// Stand-in for the Pocket Outlook store's e-mail and SMS accounts (InTheHand.WindowsMobile.PocketOutlook):
// accounts, folders and messages read from the POOM_STORE file, with the members that ActivePrint
// and ActivePrint_SP call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

namespace InTheHand.WindowsMobile.PocketOutlook
{
	/// <summary>
	/// A sender; the file gives its address as the text of the From element.
	/// </summary>
	public class Recipient
	{
		private string _address;

		internal Recipient(string address)
		{
			_address = address;
		}

		public string Address
		{
			get { return _address; }
		}

		public override string ToString()
		{
			return _address;
		}
	}

	public class Attachment
	{
		private string _name;

		internal Attachment(string name)
		{
			_name = name;
		}

		public string Name
		{
			get { return _name; }
		}
	}

	public class AttachmentCollection : IEnumerable
	{
		internal List<Attachment> Items = new List<Attachment>();

		public int Count
		{
			get { return Items.Count; }
		}

		public IEnumerator GetEnumerator()
		{
			return Items.GetEnumerator();
		}
	}

	public abstract class MessageBase : StoreItem
	{
		internal MessageBase(XmlElement e) : base(e)
		{
		}

		/// <summary>
		/// Null when the message has no From element.
		/// </summary>
		public Recipient From
		{
			get
			{
				string address = Get("From");
				return address == null ? null : new Recipient(address);
			}
		}

		public DateTime Received
		{
			get { return Get<DateTime>("Received"); }
		}
	}

	public class SmsMessage : MessageBase
	{
		internal SmsMessage(XmlElement e) : base(e)
		{
		}

		public string Body
		{
			get { return Get("Body"); }
		}
	}

	/// <summary>
	/// An e-mail message; each Attachment element names one attachment.
	/// </summary>
	public class EmailMessage : MessageBase
	{
		private AttachmentCollection _attachments = new AttachmentCollection();

		internal EmailMessage(XmlElement e) : base(e)
		{
			foreach (XmlElement a in e.GetElementsByTagName("Attachment"))
			{
				_attachments.Items.Add(new Attachment(a.InnerText));
			}
		}

		public string Subject
		{
			get { return Get("Subject"); }
		}

		public string BodyText
		{
			get { return Get("BodyText"); }
		}

		public AttachmentCollection Attachments
		{
			get { return _attachments; }
		}
	}

	/// <summary>
	/// A named folder of messages, in store order.
	/// </summary>
	public abstract class MessageFolderBase<T> : IEnumerable
	{
		private string _name;
		internal List<T> Items = new List<T>();

		internal MessageFolderBase(string name)
		{
			_name = name;
		}

		public string Name
		{
			get { return _name; }
		}

		public T this[int index]
		{
			get { return Items[index]; }
		}

		public IEnumerator GetEnumerator()
		{
			return Items.GetEnumerator();
		}
	}

	public class EmailMessageFolder : MessageFolderBase<EmailMessage>
	{
		internal EmailMessageFolder(string name) : base(name)
		{
		}
	}

	public class SmsMessageFolder : MessageFolderBase<SmsMessage>
	{
		internal SmsMessageFolder(string name) : base(name)
		{
		}
	}

	/// <summary>
	/// Named entries in store order, found by index or by name (null when no entry has the name).
	/// </summary>
	public class NamedCollection<T> : IEnumerable
	{
		internal List<T> Items = new List<T>();
		private Func<T, string> _nameOf;

		internal NamedCollection(Func<T, string> nameOf)
		{
			_nameOf = nameOf;
		}

		internal void Add(T item)
		{
			Items.Add(item);
		}

		public int Count
		{
			get { return Items.Count; }
		}

		public T this[string name]
		{
			get { return Items.Find(delegate(T item) { return _nameOf(item) == name; }); }
		}

		public IEnumerator GetEnumerator()
		{
			return Items.GetEnumerator();
		}
	}

	public class EmailAccountCollection : NamedCollection<EmailAccount>
	{
		internal EmailAccountCollection() : base(delegate(EmailAccount a) { return a.Name; })
		{
		}
	}

	/// <summary>
	/// An account element holds Folder elements (Name attribute), which the account lists, and may
	/// hold the standard folders as Inbox, Drafts, Outbox, SentItems and DeletedItems elements, which
	/// it doesn't; each holds its messages. A standard folder is the listed folder of its usual name,
	/// else its own element, else an empty folder.
	/// </summary>
	public abstract class AccountBase<TFolder, TMessage> where TFolder : MessageFolderBase<TMessage>
	{
		private string _name;
		private NamedCollection<TFolder> _folders = new NamedCollection<TFolder>(delegate(TFolder f) { return f.Name; });
		private NamedCollection<TFolder> _standard = new NamedCollection<TFolder>(delegate(TFolder f) { return f.Name; });

		internal AccountBase(XmlElement e, string messageElement)
		{
			_name = e.GetAttribute("Name");
			foreach (XmlElement f in OutlookSession.ChildElements(e))
			{
				bool listed = f.Name == "Folder";
				TFolder folder = NewFolder(listed ? f.GetAttribute("Name") : f.Name.Replace("Items", " Items"));
				foreach (XmlElement m in f.GetElementsByTagName(messageElement))
				{
					folder.Items.Add(NewMessage(m));
				}
				(listed ? _folders : _standard).Add(folder);
			}
		}

		internal abstract TFolder NewFolder(string name);
		internal abstract TMessage NewMessage(XmlElement e);

		private TFolder Standard(string name)
		{
			return _folders[name] ?? _standard[name] ?? NewFolder(name);
		}

		public string Name { get { return _name; } }
		public NamedCollection<TFolder> Folders { get { return _folders; } }
		public TFolder Inbox { get { return Standard("Inbox"); } }
		public TFolder Drafts { get { return Standard("Drafts"); } }
		public TFolder Outbox { get { return Standard("Outbox"); } }
		public TFolder SentItems { get { return Standard("Sent Items"); } }
		public TFolder DeletedItems { get { return Standard("Deleted Items"); } }
	}

	public class EmailAccount : AccountBase<EmailMessageFolder, EmailMessage>
	{
		internal EmailAccount(XmlElement e) : base(e, "EmailMessage")
		{
		}

		internal override EmailMessageFolder NewFolder(string name) { return new EmailMessageFolder(name); }
		internal override EmailMessage NewMessage(XmlElement e) { return new EmailMessage(e); }
	}

	public class SmsAccount : AccountBase<SmsMessageFolder, SmsMessage>
	{
		internal SmsAccount(XmlElement e) : base(e, "SmsMessage")
		{
		}

		internal override SmsMessageFolder NewFolder(string name) { return new SmsMessageFolder(name); }
		internal override SmsMessage NewMessage(XmlElement e) { return new SmsMessage(e); }
	}
}
