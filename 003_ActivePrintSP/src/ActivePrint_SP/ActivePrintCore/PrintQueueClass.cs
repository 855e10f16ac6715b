/*
 * Keeps a list of print jobs and turns it into XML bytes and back. Each job holds a file name, a
 * printer name, an icon extension, a print quality, a paper orientation, a colour mode, a copy
 * count and the file content. XMLData writes one PrintJobClass element per job, with every setting
 * as an attribute and the content as Base64. LoadQueue reads those elements back into a new queue,
 * and QueuedFiles reads only their file names from a file on disk. Both readers match elements by
 * name alone, so the root element is not checked.
 */
using System;
using System.IO;
using System.Text;
using System.Collections;
using System.Windows.Forms;
using System.Xml;

namespace ActivePrint_SP.ActivePrintCore
{
    internal class PrintQueueClass
    {
        private PrintJobCollection _collection = null;

        public PrintQueueClass()
        {
            _collection = new PrintJobCollection();
        }

        /// <summary>
        /// Builds a new queue from bytes in the layout that XMLData writes. Every attribute must be
        /// present: a missing number makes Int32.Parse throw, and a missing or malformed Buffer
        /// makes Convert.FromBase64String throw. An input with no PrintJobClass elements gives an
        /// empty queue.
        /// </summary>
        public static PrintQueueClass LoadQueue(byte[] data)
        {
            PrintQueueClass queue = new PrintQueueClass();
            XmlTextReader reader = new XmlTextReader(new MemoryStream(data));
            // With no resolver, the reader does not fetch DTDs or external entities named in the
            // input.
            reader.XmlResolver = null;

            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "PrintJobClass")
                {
                    PrintQueueClass.PrintJobClass job = new PrintJobClass();
                    // Setting FileName first also sets IconExtension from it; the stored
                    // IconExtension attribute on the next line then overwrites that value.
                    job.FileName = reader.GetAttribute("FileName");
                    job.PrinterName = reader.GetAttribute("PrinterName");
                    job.IconExtension = reader.GetAttribute("IconExtension");
                    // The enum properties take any integer without a range check, so a stored 7 is
                    // kept as the raw value 7.
                    job.PrintQualityInt32 = Int32.Parse(reader.GetAttribute("PrintQuality"));
                    job.PaperOrientationInt32 = Int32.Parse(reader.GetAttribute("PaperOrientation"));
                    job.ColorTypeInt32 = Int32.Parse(reader.GetAttribute("ColorType"));
                    job.Copies = Int32.Parse(reader.GetAttribute("Copies"));
                    job.Buffer = Convert.FromBase64String(reader.GetAttribute("Buffer"));

                    queue.PrintJobs.Add(job);
                }
            }

            reader.Close();

            return (queue);
        }

        /// <summary>
        /// Returns the FileName attribute of each job in file order, without decoding the Base64
        /// content. A job element with no FileName attribute gives a null entry, and a file with no
        /// jobs gives an empty array.
        /// </summary>
        public static string[] QueuedFiles(string fullpath)
        {
            ArrayList array = new ArrayList();
            XmlTextReader reader = new XmlTextReader(File.OpenRead(fullpath));
            reader.XmlResolver = null;

            try
            {
                while (reader.Read())
                {
                    if (reader.NodeType == XmlNodeType.Element && reader.Name == "PrintJobClass")
                    {
                        array.Add(reader.GetAttribute("FileName"));
                    }
                }
            }
            finally
            {
                // Closed also when a malformed file makes Read throw, so the file is not left open.
                reader.Close();
            }

            return ((string[])array.ToArray(typeof(string)));
        }

        public PrintJobCollection PrintJobs
        {
            get
            {
                return (_collection);
            }
        }

        /// <summary>
        /// Each read builds a fresh UTF-8 document from the current jobs. The root element
        /// ActivePrintQueueClass holds one PrintJobClass element per job, and its attribute names
        /// must match the ones LoadQueue reads.
        /// </summary>
        public byte[] XMLData
        {
            get
            {
                MemoryStream ms = new MemoryStream();
                XmlTextWriter writer = new XmlTextWriter(ms, Encoding.UTF8);

                writer.WriteStartDocument();
                writer.WriteStartElement("ActivePrintQueueClass");

                foreach (PrintJobClass job in this.PrintJobs)
                {
                    writer.WriteStartElement("PrintJobClass");
                    writer.WriteAttributeString("FileName", job.FileName);
                    writer.WriteAttributeString("PrinterName", job.PrinterName);
                    writer.WriteAttributeString("IconExtension", job.IconExtension);
                    writer.WriteAttributeString("PrintQuality", job.PrintQualityInt32.ToString());
                    writer.WriteAttributeString("PaperOrientation", job.PaperOrientationInt32.ToString());
                    writer.WriteAttributeString("ColorType", job.ColorTypeInt32.ToString());
                    writer.WriteAttributeString("Copies", job.Copies.ToString());
                    writer.WriteAttributeString("Buffer", Convert.ToBase64String(job.Buffer, 0, job.Buffer.Length));
                    writer.WriteEndElement();
                }

                // WriteEndDocument also closes the still-open root element.
                writer.WriteEndDocument();
                // Flushing pushes the writer's buffered output into the stream before ToArray
                // copies it; without it the copy could be cut short.
                writer.Flush();

                byte[] data = ms.ToArray();

                writer.Close();

                return (data);
            }
        }
        #region PrintJobCollection

        /// <summary>
        /// A typed wrapper over an ArrayList: the indexer casts each item back to PrintJobClass,
        /// and the ICollection members pass straight through to the list. XMLData relies on
        /// GetEnumerator to walk the jobs in insertion order.
        /// </summary>
        public class PrintJobCollection : ICollection
        {
            private System.Collections.ArrayList _array = null;

            public PrintJobCollection()
            {
                _array = new ArrayList();
            }

            public void Add(PrintJobClass item)
            {
                _array.Add(item);
            }

            public void RemoveAt(Int32 index)
            {
                _array.RemoveAt(index);
            }

            public PrintJobClass this[Int32 index]
            {
                get
                {
                    return ((PrintJobClass)_array[index]);
                }
                set
                {
                    _array[index] = value;
                }
            }

            #region implement ICollection

            public void CopyTo(Array array, Int32 index)
            {
                _array.CopyTo(array, index);
            }

            public Int32 Count
            {
                get
                {
                    return (_array.Count);
                }
            }

            public Boolean IsSynchronized
            {
                get
                {
                    return (_array.IsSynchronized);
                }
            }

            public Object SyncRoot
            {
                get
                {
                    return (_array.SyncRoot);
                }
            }

            public IEnumerator GetEnumerator()
            {
                return (_array.GetEnumerator());
            }
            #endregion
        }
        #endregion

        /// <summary>
        /// A new job starts at Normal quality, Portrait, Color and one copy, with the printer taken
        /// from the DefaultPrinter setting. The string fields are StringBuilders that the setters
        /// rewrite in place.
        /// </summary>
        public class PrintJobClass
        {
            private StringBuilder _filename = null;
            private MemoryStream _buffer = null;
            private Enums.PrintQuality _printqual = Enums.PrintQuality.Normal;
            private Enums.PaperOrientation _orientation = Enums.PaperOrientation.Portrait;
            private Enums.ColorType _color = Enums.ColorType.Color;
            private Int32 _copies = 1;
            private StringBuilder _printername = null;
            private StringBuilder _iconextension = null;

            public PrintJobClass()
            {
                _filename = new StringBuilder();
                _buffer = new MemoryStream();
                _printername = new StringBuilder(Internals.Settings.Default.DefaultPrinter);
                _iconextension = new StringBuilder();
            }

            /// <summary>
            /// FileName is set before Buffer, and that setter also derives IconExtension, so the
            /// job comes out ready to show in a list.
            /// </summary>
            public static PrintJobClass QuickCreate(string filename, byte[] data)
            {
                PrintJobClass job = new PrintJobClass();
                job.FileName = filename;
                job.Buffer = data;

                return (job);
            }

            public string FileName
            {
                get
                {
                    return (_filename.ToString());
                }
                set
                {
                    string cleanfile = FilterFileName(value);

                    // StringBuilder.Replace throws on an empty search string, so an empty builder
                    // is appended to instead. Otherwise the search string is the whole current
                    // text, so the call swaps out the entire contents.
                    if (_filename.Length == 0)
                    {
                        _filename.Append(cleanfile);
                    }
                    else
                    {
                        _filename.Replace(_filename.ToString(), cleanfile);
                    }

                    // Path.GetExtension keeps the dot and the case, e.g. "report.DOC" gives
                    // ".DOC"; a name with no extension gives an empty string.
                    IconExtension = Path.GetExtension(cleanfile);
                }
            }

            /// <summary>
            /// Swaps each character listed in Path.InvalidPathChars for an underscore and leaves
            /// the length unchanged.
            /// </summary>
            private static string FilterFileName(string filename)
            {
                StringBuilder output = new StringBuilder(filename);

                foreach (char ch in Path.InvalidPathChars)
                {
                    output.Replace(ch, '_');
                }

                return (output.ToString());
            }

            public string PrinterName
            {
                get
                {
                    return (_printername.ToString());
                }
                set
                {
                    // Same append-or-replace step as FileName; see there for why the empty case is
                    // split out.
                    if (_printername.Length == 0)
                    {
                        _printername.Append(value);
                    }
                    else
                    {
                        _printername.Replace(_printername.ToString(), value);
                    }
                }
            }

            public string IconExtension
            {
                get
                {
                    return (_iconextension.ToString());
                }
                set
                {
                    if (_iconextension.Length == 0)
                    {
                        _iconextension.Append(value);
                    }
                    else
                    {
                        _iconextension.Replace(_iconextension.ToString(), value);
                    }
                }
            }

            public Enums.PrintQuality PrintQuality
            {
                get
                {
                    return (_printqual);
                }
                set
                {
                    _printqual = value;
                }
            }

            /// <summary>
            /// Integer views of the enum settings, used by the XML reader and writer; the numbers
            /// are the enum values declared in Enums.
            /// </summary>
            public Int32 PrintQualityInt32
            {
                get
                {
                    return ((Int32)this.PrintQuality);
                }
                set
                {
                    this.PrintQuality = ((Enums.PrintQuality)value);
                }
            }

            public Enums.PaperOrientation PaperOrientation
            {
                get
                {
                    return (_orientation);
                }
                set
                {
                    _orientation = value;
                }
            }

            public Int32 PaperOrientationInt32
            {
                get
                {
                    return ((Int32)(this.PaperOrientation));
                }
                set
                {
                    this.PaperOrientation = ((Enums.PaperOrientation)value);
                }
            }

            public Enums.ColorType ColorType
            {
                get
                {
                    return (_color);
                }
                set
                {
                    _color = value;
                }
            }

            public Int32 ColorTypeInt32
            {
                get
                {
                    return ((Int32)(this.ColorType));
                }
                set
                {
                    this.ColorType = ((Enums.ColorType)value);
                }
            }

            public Int32 Copies
            {
                get
                {
                    return (_copies);
                }
                set
                {
                    _copies = value;
                }
            }

            /// <summary>
            /// The getter rewinds and copies the whole stream into a new array, so callers get a
            /// copy, not the stream itself. The setter rewinds and truncates before it writes, so
            /// shorter content leaves no bytes behind from the old content.
            /// </summary>
            public byte[] Buffer
            {
                get
                {
                    _buffer.Seek(0, SeekOrigin.Begin);

                    byte[] ret = new byte[_buffer.Length];

                    _buffer.Read(ret, 0, ret.Length);

                    return (ret);
                }
                set
                {
                    _buffer.Seek(0, SeekOrigin.Begin);
                    _buffer.SetLength(0);
                    _buffer.Write(value, 0, value.Length);
                    _buffer.Flush();
                }
            }

            /// <summary>
            /// Builds a new item on each read, labelled with the file name and given an image index
            /// from the extension.
            /// </summary>
            public ListViewItem ListViewItem
            {
                get
                {
                    ListViewItem item = new ListViewItem(this.FileName);
                    item.ImageIndex = GetIconIndex(this.IconExtension);

                    return (item);
                }
            }

            /// <summary>
            /// The comparison ignores case because both sides are lower-cased, e.g. ".DOC" becomes
            /// ".doc" and returns 2. An unlisted or empty extension returns 0.
            /// </summary>
            private static Int32 GetIconIndex(string extension)
            {
                if (extension.ToLower().CompareTo(".psw") == 0)
                    return (2);
                if (extension.ToLower().CompareTo(".doc") == 0)
                    return (2);
                if (extension.ToLower().CompareTo(".pwd") == 0)
                    return (2);
                if (extension.ToLower().CompareTo(".pxl") == 0)
                    return (8);
                if (extension.ToLower().CompareTo(".xls") == 0)
                    return (8);
                if (extension.ToLower().CompareTo(".pwi") == 0)
                    return (7);
                if (extension.ToLower().CompareTo(".html") == 0)
                    return (4);
                if (extension.ToLower().CompareTo(".htm") == 0)
                    return (4);
                if (extension.ToLower().CompareTo(".jpeg") == 0)
                    return (5);
                if (extension.ToLower().CompareTo(".jpg") == 0)
                    return (5);
                if (extension.ToLower().CompareTo(".gif") == 0)
                    return (3);
                if (extension.ToLower().CompareTo(".bmp") == 0)
                    return (1);
                if (extension.ToLower().CompareTo(".ppt") == 0)
                    return (6);
                if (extension.ToLower().CompareTo(".rtf") == 0)
                    return (2);
                if (extension.ToLower().CompareTo(".txt") == 0)
                    return (2);
                if (extension.ToLower().CompareTo(".vcs") == 0)
                    return (9);
                if (extension.ToLower().CompareTo(".vcf") == 0)
                    return (10);

                return (0);
            }
        }

        /// <summary>
        /// The numeric values are what XMLData stores, so renumbering them changes how saved queues
        /// load.
        /// </summary>
        public class Enums
        {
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
                BlackAndWhite = 1,
                Color = 2
            }
        }
    }
}
