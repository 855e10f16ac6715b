/*
 * Holds a list of print jobs and converts it to and from an XML byte array. LoadQueue reads each
 * PrintJobClass element and turns its attributes into a job. XMLData writes the jobs back under an
 * ActivePrintQueueClass root with the same attribute names, so the two form a round trip. Each job
 * keeps its text in StringBuilders and its file content in a MemoryStream, and hands out copies as
 * strings and byte arrays. Enum settings are stored in the XML as integers, and PrintMe on the
 * queue or on a single job passes it to QueuePrinting.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.IO;
using System.Collections;

namespace ActivePrintSystem.ActivePrintCore
{
    internal class PrintQueueClass
    {
        /// <summary>
        /// The queue owns this collection for its whole life, and PrintJobs returns this same
        /// instance, so callers add jobs to it directly rather than to a copy.
        /// </summary>
        private PrintQueueClass.PrintJobCollection _collection;

        public PrintQueueClass()
        {
            _collection = new PrintJobCollection();
        }

        /// <summary>
        /// Builds a new queue from XML bytes. Elements are matched at any depth and the root name
        /// is not checked, so every element named PrintJobClass yields one job, in document order.
        /// </summary>
        public static PrintQueueClass LoadQueue(byte[] data)
        {
            PrintQueueClass queue = new PrintQueueClass();
            XmlTextReader reader = new XmlTextReader(new MemoryStream(data));
            // DTD declarations are skipped and no resolver is set, so the reader fetches no
            // external entities or schemas while parsing.
            reader.DtdProcessing = DtdProcessing.Ignore;
            reader.XmlResolver = null;
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    if (reader.Name == "PrintJobClass")
                    {
                        PrintQueueClass.PrintJobClass job = new PrintJobClass();
                        // GetAttribute returns null for a missing attribute, and appending null to
                        // the builder leaves the name empty.
                        job.FileName = reader.GetAttribute("FileName");
                        job.PrinterName = reader.GetAttribute("PrinterName");
                        job.IconExtension = reader.GetAttribute("IconExtension");
                        // A missing numeric attribute passes null to int.Parse, which throws, and
                        // a non-number throws FormatException. Either aborts the whole load, so no
                        // partial queue is returned. Parsed numbers are cast to the enums
                        // unchecked, so 7 becomes an undefined PrintQuality value.
                        job.PrintQualityInt32 = int.Parse(reader.GetAttribute("PrintQuality"));
                        job.PaperOrientationInt32 = int.Parse(reader.GetAttribute("PaperOrientation"));
                        job.ColorTypeInt32 = int.Parse(reader.GetAttribute("ColorType"));
                        job.Copies = int.Parse(reader.GetAttribute("Copies"));
                        // The file content travels as Base64, so a missing or malformed value
                        // throws here.
                        job.Buffer = Convert.FromBase64String(reader.GetAttribute("Buffer"));
                        queue.PrintJobs.Add(job);
                    }
                }
            }
            reader.Close();
            return queue;
        }

        public PrintJobCollection PrintJobs
        {
            get { return _collection; }
        }

        /// <summary>
        /// Builds a new byte array on every read, writing the jobs in collection order in the
        /// format that LoadQueue parses.
        /// </summary>
        public byte[] XMLData
        {
            get
            {
                MemoryStream ms = new MemoryStream();
                XmlTextWriter writer = new XmlTextWriter(ms, System.Text.Encoding.UTF8);
                writer.WriteStartDocument();
                writer.WriteStartElement("ActivePrintQueueClass");
                foreach (PrintJobClass pj in this.PrintJobs)
                {
                    writer.WriteStartElement("PrintJobClass");
                    writer.WriteAttributeString("FileName", pj.FileName);
                    writer.WriteAttributeString("PrinterName", pj.PrinterName);
                    writer.WriteAttributeString("IconExtension", pj.IconExtension);
                    // Enums are written as numbers, so High quality becomes "3", which matches
                    // what LoadQueue parses back.
                    writer.WriteAttributeString("PrintQuality", pj.PrintQualityInt32.ToString());
                    writer.WriteAttributeString("PaperOrientation", pj.PaperOrientationInt32.ToString());
                    writer.WriteAttributeString("ColorType", pj.ColorTypeInt32.ToString());
                    writer.WriteAttributeString("Copies", pj.Copies.ToString());
                    writer.WriteAttributeString("Buffer", Convert.ToBase64String(pj.Buffer));
                    writer.WriteEndElement(); //PrintJobClass
                }
                writer.WriteEndDocument();
                // Flush pushes the writer's buffered text into the stream before ToArray copies
                // it; reading the stream first could return truncated XML.
                writer.Flush();
                byte[] data = ms.ToArray();
                writer.Close();
                return data;
            }
        }

        public void PrintMe()
        {
            // Hands the whole queue, not its individual jobs, to QueuePrinting.
            QueuePrinting.LaunchPrintingThread(this);
        }

        /// <summary>
        /// Wraps an untyped ArrayList, and items are cast back to PrintJobClass when enumerated.
        /// </summary>
        public class PrintJobCollection : ICollection<PrintJobClass>
        {
            private System.Collections.ArrayList _array;

            public PrintJobCollection()
            {
                this._array = new System.Collections.ArrayList();
            }

            #region ICollection<PrintJobClass> Members

            /// <summary>
            /// Performs no checks, so duplicates and null are stored exactly as given.
            /// </summary>
            public void Add(PrintJobClass item)
            {
                this._array.Add(item);
            }

            public void Clear()
            {
                this._array.Clear();
            }

            public bool Contains(PrintJobClass item)
            {
                throw new Exception("The method or operation is not implemented.");
            }

            public void CopyTo(PrintJobClass[] array, int arrayIndex)
            {
                // Copies the jobs in insertion order starting at arrayIndex, so the target array
                // needs room for Count items from that position.
                _array.CopyTo(array, arrayIndex);
            }

            public int Count => _array.Count;

            /// <summary>
            /// A newly created ArrayList is not read-only, so this reports false.
            /// </summary>
            public bool IsReadOnly => _array.IsReadOnly;

            public bool Remove(PrintJobClass item)
            {
                throw new Exception("The method or operation is not implemented.");
            }

            /// <summary>
            /// Not part of ICollection; it removes a job by position and shifts each later job down
            /// by one.
            /// </summary>
            public void RemoveAt(int index)
            {
                this._array.RemoveAt(index);
            }

            #endregion

            #region IEnumerable<PrintJobClass> Members

            /// <summary>
            /// Yields lazily, so changing the list during a foreach makes the ArrayList enumerator
            /// throw InvalidOperationException.
            /// </summary>
            public IEnumerator<PrintJobClass> GetEnumerator()
            {
                foreach (PrintJobClass job in this._array)
                {
                    yield return job;
                }
            }

            #endregion



            #region IEnumerable Members

            /// <summary>
            /// The non-generic version for untyped callers, walking the same list in the same way.
            /// </summary>
            IEnumerator IEnumerable.GetEnumerator()
            {
                foreach (PrintJobClass job in this._array)
                {
                    yield return job;
                }
            }

            #endregion
        }

        /// <summary>
        /// Each instance creates its own builders and stream in the constructor, so jobs never
        /// share storage.
        /// </summary>
        public class PrintJobClass
        {
            private System.Text.StringBuilder _filename;
            private System.IO.MemoryStream _buffer;
            private System.Text.StringBuilder _printername;
            private System.Text.StringBuilder _iconextension;
            /// <summary>
            /// These defaults apply to jobs built in code, such as TrialPrintJob, while LoadQueue
            /// overwrites them from attributes.
            /// </summary>
            private PrintQueueClass.Enums.PrintQuality _printqual = PrintQueueClass.Enums.PrintQuality.Normal;
            private PrintQueueClass.Enums.PaperOrientation _orientation = PrintQueueClass.Enums.PaperOrientation.Portrait;
            private PrintQueueClass.Enums.ColorType _color = PrintQueueClass.Enums.ColorType.Color;
            private int _copies = 1;

            public PrintJobClass()
            {
                this._filename = new StringBuilder();
                this._buffer = new System.IO.MemoryStream();
                this._printername = new StringBuilder();
                this._iconextension = new StringBuilder();
            }

            /// <summary>
            /// Builds a fresh job on every read from the bundled APTrial resource and the default
            /// printer, keeping default quality, orientation and color and one copy.
            /// </summary>
            public static PrintQueueClass.PrintJobClass TrialPrintJob
            {
                get
                {
                    PrintQueueClass.PrintJobClass pj = new PrintJobClass();
                    pj.FileName = "APTrial.rtf";
                    pj.PrinterName = PrintingCore.GetDefaultPrinter();
                    pj.Buffer = ActivePrintSystem.Properties.Resources.APTrial;

                    return pj;
                }
            }

            public string FileName
            {
                get
                {
                    return _filename.ToString();
                }
                // An empty builder takes the value by Append. Otherwise Replace swaps each
                // occurrence of the current text, which here is the whole content, so "a.rtf" set
                // to "b.doc" leaves exactly "b.doc".
                set
                {
                    if (this._filename.Length == 0)
                    {
                        this._filename.Append(value);
                    }
                    else
                    {
                        this._filename.Replace(this._filename.ToString(), value);
                    }
                }
            }

            /// <summary>
            /// Uses the same append-or-replace setter as FileName.
            /// </summary>
            public string PrinterName
            {
                get
                {
                    return _printername.ToString();
                }
                set
                {
                    if (this._printername.Length == 0)
                    {
                        this._printername.Append(value);
                    }
                    else
                    {
                        this._printername.Replace(this._printername.ToString(), value);
                    }
                }
            }

            /// <summary>
            /// Uses the same append-or-replace setter as FileName.
            /// </summary>
            public string IconExtension
            {
                get
                {
                    return _iconextension.ToString();
                }
                set
                {
                    if (this._iconextension.Length == 0)
                    {
                        this._iconextension.Append(value);
                    }
                    else
                    {
                        this._iconextension.Replace(this._iconextension.ToString(), value);
                    }
                }
            }

            public PrintQueueClass.Enums.PrintQuality PrintQuality
            {
                get
                {
                    return _printqual;
                }
                set
                {
                    this._printqual = value;
                }
            }

            /// <summary>
            /// The integer view that the XML code reads and writes. The setter casts without a
            /// range check, so 2 gives Normal and 9 gives an undefined value.
            /// </summary>
            public int PrintQualityInt32
            {
                get
                {
                    return (int)PrintQuality;
                }
                set
                {
                    this.PrintQuality = (PrintQueueClass.Enums.PrintQuality)value;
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
                    this._orientation = value;
                }
            }

            /// <summary>
            /// The integer view for XML: 1 is Portrait and 2 is Landscape, with no range check on
            /// set.
            /// </summary>
            public int PaperOrientationInt32
            {
                get
                {
                    return (int)PaperOrientation;
                }
                set
                {
                    this.PaperOrientation = (PrintQueueClass.Enums.PaperOrientation)value;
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
                    this._color = value;
                }
            }

            /// <summary>
            /// The integer view for XML: BlackAndWhite is 1 and Color is 2, whatever order they are
            /// declared in.
            /// </summary>
            public int ColorTypeInt32
            {
                get
                {
                    return (int)ColorType;
                }
                set
                {
                    this.ColorType = (PrintQueueClass.Enums.ColorType)value;
                }
            }

            /// <summary>
            /// Stored as given, with no lower or upper bound enforced.
            /// </summary>
            public int Copies
            {
                get
                {
                    return this._copies;
                }
                set
                {
                    _copies = value;
                }
            }

            /// <summary>
            /// Both accessors rewind first, so a position left by an earlier read or write never
            /// affects the result.
            /// </summary>
            public byte[] Buffer
            {
                get
                {
                    _buffer.Seek(0, System.IO.SeekOrigin.Begin);
                    // Returns a new array each time, so changing the returned bytes does not alter
                    // the stored content.
                    byte[] buffer = new byte[_buffer.Length];
                    _buffer.Read(buffer, 0, buffer.Length);
                    return buffer;
                }
                set
                {
                    _buffer.Seek(0, System.IO.SeekOrigin.Begin);
                    // Truncating before writing drops the old bytes; without it, a shorter new
                    // buffer would keep the tail of the previous one.
                    _buffer.SetLength(0);
                    _buffer.Write(value, 0, value.Length);
                    _buffer.Flush();
                }
            }

            /// <summary>
            /// Sends only this job to QueuePrinting, unlike the queue's PrintMe, which passes the
            /// whole queue.
            /// </summary>
            public void PrintMe()
            {
                QueuePrinting.PrintFile(this);
            }
        }

        /// <summary>
        /// The numeric values below are what the XML stores, so renumbering a member changes how
        /// existing saved queues load.
        /// </summary>
        public class Enums
        {
            /// <summary>
            /// Instantiate an 'Enums' class.
            /// </summary>
            public Enums() { }

            public enum ColorType
            {
                Unsupported = 0,
                Color = 2,
                BlackAndWhite = 1,
            }

            public enum PaperOrientation
            {
                Unsupported = 0,
                Portrait = 1,
                Landscape = 2,
            }

            public enum PrintQuality
            {
                Unsupported = 0,
                Draft = 1,
                Normal = 2,
                High = 3,
                Maximum = 4,
            }
        }
    }
}
