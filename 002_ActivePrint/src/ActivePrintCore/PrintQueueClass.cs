/*
 * Keeps an in-memory list of print jobs and converts it to and from an XML layout. In that layout
 * each job is one PrintJobClass element whose attributes hold the file name, printer, icon
 * extension, three settings as integers, the copy count and the file contents in Base64. XMLData
 * writes that layout, and LoadQueue reads it back from a byte array into new jobs. QueuedFiles
 * reads only the FileName attributes from a file on disk. PrintJobClass keeps its text in
 * StringBuilders and its contents in a MemoryStream; setting FileName also sets IconExtension,
 * which ListViewItem turns into an image index.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Windows.Forms;
using System.Collections;

namespace ActivePrint.ActivePrintCore
{
	internal class PrintQueueClass
	{
		/// <summary>
		/// Created once in the constructor and exposed only through the read-only PrintJobs
		/// property, so callers can change its contents but never replace it.
		/// </summary>
		private PrintJobCollection _collection = null;

		#region Constructor
		public PrintQueueClass()
		{
			_collection = new PrintJobCollection();
		}
		#endregion

		#region Static
		/// <summary>
		/// Matches every element named PrintJobClass at any depth, whatever the root is called.
		/// int.Parse throws if a numeric attribute is missing or not a number, and FromBase64String
		/// throws on a missing or malformed Buffer.
		/// </summary>
		public static PrintQueueClass LoadQueue(byte[] data)
		{
			PrintQueueClass ret = new PrintQueueClass();
			XmlTextReader xmltr = new XmlTextReader(new MemoryStream(data));
			// With no resolver, external resources such as DTDs referenced by the data are not
			// fetched while parsing.
			xmltr.XmlResolver = null;
			while(xmltr.Read())
			{
				if(xmltr.NodeType == XmlNodeType.Element && xmltr.Name == "PrintJobClass")
				{
					PrintJobClass pjc = new PrintJobClass();
					// Setting FileName also fills IconExtension from the path, but the next
					// assignment replaces it with the stored attribute, so the saved extension
					// wins.
					pjc.FileName = xmltr.GetAttribute("FileName");
					pjc.PrinterName = xmltr.GetAttribute("PrinterName");
					pjc.IconExtension = xmltr.GetAttribute("IconExtension");
					// Casting an int to an enum does no range check, so a value such as 9 is kept
					// as an unnamed PrintQuality.
					pjc.PrintQualityInt32 = int.Parse(xmltr.GetAttribute("PrintQuality"));
					pjc.PaperOrientationInt32 = int.Parse(xmltr.GetAttribute("PaperOrientation"));
					pjc.ColorTypeInt32 = int.Parse(xmltr.GetAttribute("ColorType"));
					pjc.Copies = int.Parse(xmltr.GetAttribute("Copies"));
					pjc.Buffer = Convert.FromBase64String(xmltr.GetAttribute("Buffer"));

					ret.PrintJobs.Add(pjc);
				}
			}
			xmltr.Close();
			return ret;
		}
        
		/// <summary>
		/// Collects the FileName of each job in document order without decoding any buffers. A job
		/// with no FileName attribute gives a null entry. The finally block closes the reader and
		/// its file stream even if parsing throws.
		/// </summary>
		public static string[] QueuedFiles(string fullpath)
		{
			ArrayList al = new ArrayList();
			XmlTextReader xmltr = new XmlTextReader(File.OpenRead(fullpath));
			try
			{
				xmltr.XmlResolver = null;
				while(xmltr.Read())
				{
					if(xmltr.NodeType == XmlNodeType.Element && xmltr.Name == "PrintJobClass")
					{
						al.Add(xmltr.GetAttribute("FileName"));
					}
				}
			}
			finally
			{
				xmltr.Close();
			}
			return (string[])al.ToArray(typeof(string));
		}
		#endregion

		#region Properties
		public PrintJobCollection PrintJobs
		{
			get
			{
				return _collection;
			}
		}
		/// <summary>
		/// Each read rebuilds the whole document as a new byte array: UTF-8 declaration, root
		/// ActivePrintQueueClass, then one PrintJobClass element per job with the attributes
		/// LoadQueue expects.
		/// </summary>
		public byte[] XMLData
		{
			get
			{
				MemoryStream ms = new MemoryStream();
				XmlTextWriter xmltw = new System.Xml.XmlTextWriter(ms, Encoding.UTF8);
				xmltw.WriteStartDocument();
				xmltw.WriteStartElement("ActivePrintQueueClass");
				foreach(PrintJobClass pjc in PrintJobs)
				{
					xmltw.WriteStartElement("PrintJobClass");
					xmltw.WriteAttributeString("FileName", pjc.FileName);
					xmltw.WriteAttributeString("PrinterName", pjc.PrinterName);
					xmltw.WriteAttributeString("IconExtension", pjc.IconExtension);
					xmltw.WriteAttributeString("PrintQuality", pjc.PrintQualityInt32.ToString());
					xmltw.WriteAttributeString("PaperOrientation", pjc.PaperOrientationInt32.ToString());
					xmltw.WriteAttributeString("ColorType", pjc.ColorTypeInt32.ToString());
					xmltw.WriteAttributeString("Copies", pjc.Copies.ToString());
					xmltw.WriteAttributeString("Buffer", Convert.ToBase64String(pjc.Buffer, 0, pjc.Buffer.Length));
					xmltw.WriteEndElement();
				}
				xmltw.WriteEndDocument();
				// The writer buffers its output, so Flush must come before ToArray or the end of
				// the document could be missing from the array.
				xmltw.Flush();
				byte[] ret = ms.ToArray();
				xmltw.Close();
				return ret;
			}
		}
		#endregion
		#region Inner Classes
		/// <summary>
		/// Typed wrapper over an ArrayList: Add and the indexer setter take only PrintJobClass, and
		/// the getter casts back. RemoveAt shifts later jobs down one index, so removing by
		/// ascending index skips items.
		/// </summary>
		public class PrintJobCollection : ICollection
		{
			private ArrayList _array = null;
			public PrintJobCollection()
			{
				_array = new ArrayList();
			}

			public void Add(PrintJobClass item)
			{
				_array.Add(item);
			}
			public void RemoveAt(int index)
			{
				_array.RemoveAt(index);
			}
			public PrintJobClass this[int index]
			{
				get
				{
					return (PrintJobClass) _array[index];
				}
				set
				{
					_array[index] = value;
				}
			}

			#region ICollection Members

			public void CopyTo(Array array, int index)
			{
				_array.CopyTo(array, index);
			}

			public int Count
			{
				get { return _array.Count; }
			}

			public bool IsSynchronized
			{
				get { return _array.IsSynchronized; }
			}

			public object SyncRoot
			{
				get { return _array.SyncRoot; }
			}

			#endregion

			#region IEnumerable Members

			public IEnumerator GetEnumerator()
			{
				return _array.GetEnumerator();
				
			}

			#endregion
		}

		public class PrintJobClass
		{
			/// <summary>
			/// Created in the constructor and then edited in place by the property setters, so they
			/// are never null after construction.
			/// </summary>
			private StringBuilder _filename = null;
			private MemoryStream _buffer = null;
			private Enums.PrintQuality _printqual = Enums.PrintQuality.Normal;
			private Enums.PaperOrientation _orientation = Enums.PaperOrientation.Portrait;
			private Enums.ColorType _color = Enums.ColorType.Color;
			private int _copies = 1;
			private StringBuilder _printername = null;
			private StringBuilder _iconextension = null;

			#region Constructor
			public PrintJobClass()
			{
				_filename = new StringBuilder();
				_buffer = new MemoryStream();
				// The printer name is read from the stored DefaultPrinter setting when the job is
				// created; later changes to that setting do not update existing jobs.
				_printername = new StringBuilder(ActivePrint.Internals.Settings.Default.DefaultPrinter);
				_iconextension = new StringBuilder();
			}
			#endregion
			
			#region Static
			/// <summary>
			/// Sets only the name and contents; every other setting keeps its default of Normal
			/// quality, Portrait, Color, one copy and the default printer.
			/// </summary>
			public static PrintJobClass QuickCreate(string filename, byte[] data)
			{
				PrintJobClass ret = new PrintJobClass();
				ret.FileName = filename;
				ret.Buffer = data;
				return ret;
			}

			#endregion

			#region Helpers
			public string FileName
			{
				get
				{
					return _filename.ToString();
				}
				set
				{
					// Each character from Path.InvalidPathChars is replaced with '_', so "a<b.txt"
					// is stored as "a_b.txt".
					string filteredpath = FilterFileName(value);
					// Replacing the builder's entire current text with the new value swaps all of
					// its content. Appending is needed when it is empty, because Replace cannot
					// match an empty string.
					if(_filename.Length == 0)
						_filename.Append(filteredpath);
					else
						_filename.Replace(_filename.ToString(), filteredpath);
					
					// Path.GetExtension keeps the leading dot, giving ".txt" for "a_b.txt" and an
					// empty string when there is no extension.
					IconExtension = Path.GetExtension(filteredpath);
				}
			}
			private static string FilterFileName(string filename)
			{
				StringBuilder sb = new StringBuilder(filename);
				foreach(char c in System.IO.Path.InvalidPathChars)
				{
					sb.Replace(c, '_');
				}
				return sb.ToString();
			}

			public string PrinterName
			{
				get
				{
					return _printername.ToString();
				}
				set
				{
					if(_printername.Length == 0)
						_printername.Append(value);
					else
						_printername.Replace(_printername.ToString(), value);
				}
			}
			public string IconExtension
			{
				get
				{
					return _iconextension.ToString();
				}
				set
				{
					if(_iconextension.Length == 0)
						_iconextension.Append(value);
					else
						_iconextension.Replace(_iconextension.ToString(), value);
				}
			}
			public Enums.PrintQuality PrintQuality
			{
				get
				{
					return _printqual;
				}
				set
				{
					_printqual = value;
				}
			}
			/// <summary>
			/// These integer forms are what XMLData writes and LoadQueue parses.
			/// </summary>
			public int PrintQualityInt32
			{
				get
				{
					return (int) PrintQuality;
				}
				set
				{
					PrintQuality = (Enums.PrintQuality) value;
				}
			}
			public Enums.PaperOrientation PaperOrientation
			{
				get
				{
					return _orientation;
				}
				set
				{
					_orientation = value;
				}
			}
			public int PaperOrientationInt32
			{
				get
				{
					return (int) PaperOrientation;
				}
				set
				{
					PaperOrientation = (Enums.PaperOrientation) value;
				}
			}
			public Enums.ColorType ColorType
			{
				get
				{
					return _color;
				}
				set
				{
					_color = value;
				}
			}
			public int ColorTypeInt32
			{
				get
				{
					return (int) ColorType;
				}
				set
				{
					ColorType = (Enums.ColorType) value;
				}
			}

			public int Copies
			{
				get
				{
					return _copies;
				}
				set
				{
					_copies = value;
				}
			}
			public byte[] Buffer
			{
				get
				{
					// Rewinds first so the copy always covers the full contents, whatever position
					// an earlier read left.
					_buffer.Seek(0, System.IO.SeekOrigin.Begin);
					byte[] ret = new byte[_buffer.Length];
					_buffer.Read(ret, 0, ret.Length);
					return ret;
				}
				set
				{
					_buffer.Seek(0, System.IO.SeekOrigin.Begin);
					// Truncating before writing keeps shorter new data from leaving old bytes at
					// the end. A null value throws at value.Length after the old contents have
					// already been cleared.
					_buffer.SetLength(0);
					_buffer.Write(value, 0, value.Length);
					_buffer.Flush();
				}
			}
			/// <summary>
			/// Builds a new item on every read, with FileName as its text and an image index chosen
			/// from IconExtension.
			/// </summary>
			public ListViewItem ListViewItem
			{
				get
				{
					ListViewItem ret = new ListViewItem(FileName);
					ret.ImageIndex = GetIconIndex(IconExtension);
					return ret;
				}
			}
			/// <summary>
			/// Lower-cases the extension before comparing, so ".JPG" matches ".jpg" and gives 5.
			/// Any unlisted extension, including the empty one, falls through to 0.
			/// </summary>
			private static int GetIconIndex(string extension)
			{
				//generic doc
				if(extension.ToLower().CompareTo(".psw") == 0)
					return 2;

				//word
				if(extension.ToLower().CompareTo(".doc") == 0)
					return 2;
			
				//pws doc
				if(extension.ToLower().CompareTo(".pwd") == 0)
					return 2;

				//pxl
				if(extension.ToLower().CompareTo(".pxl") == 0)
					return 8;

				//excel
				if(extension.ToLower().CompareTo(".xls") == 0)
					return 8;
			
				//pws image
				if(extension.ToLower().CompareTo(".pwi") == 0)
					return 7;

				//html doc
				if(extension.ToLower().CompareTo(".html") == 0)
					return 4;
			
				//html doc
				if(extension.ToLower().CompareTo(".htm") == 0)
					return 4;
			
				//jpg
				if(extension.ToLower().CompareTo(".jpeg") == 0)
					return 5;
			
				//jpg
				if(extension.ToLower().CompareTo(".jpg") == 0)
					return 5;
			
				//gif
				if(extension.ToLower().CompareTo(".gif") == 0)
					return 3;
			
				//bmp
				if(extension.ToLower().CompareTo(".bmp") == 0)
					return 1;
			
				//powerpoint
				if(extension.ToLower().CompareTo(".ppt") == 0)
					return 6;
			
				//rich text format
				if(extension.ToLower().CompareTo(".rtf") == 0)
					return 2;

				//text
				if(extension.ToLower().CompareTo(".txt") == 0)
					return 2;

				//calendar event
				if(extension.ToLower().CompareTo(".vcs") == 0)
					return 9;
			
				//contact info
				if(extension.ToLower().CompareTo(".vcf") == 0)
					return 10;
                
				//default
				return 0;
			}
			#endregion
		}
		#endregion

		#region Inner Classes-Enums
		/// <summary>
		/// The numbers of these enums are what the XML stores, so renumbering them changes how
		/// saved queues load. ColorType maps Color to 2 and BlackAndWhite to 1, despite the order
		/// they are declared in.
		/// </summary>
		public class Enums
		{
			public Enums()
			{
			}
			public enum PrintQuality
			{
				Unsupported = 0,
				Draft = 1,
				Normal = 2,
				High = 3,
				Maximum = 4
			}
			public enum PaperOrientation
			{
				Unsupported = 0,
				Portrait = 1,
				Landscape = 2
			}
			public enum ColorType
			{
				Unsupported = 0,
				Color = 2,
				BlackAndWhite = 1
			}
		}
		#endregion
	}
}
