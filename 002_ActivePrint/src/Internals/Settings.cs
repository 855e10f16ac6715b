using System;
using System.IO;
using System.Reflection;
using System.Collections.Specialized;
using InTheHand.Win32;
using ActivePrint.ActivePrintCore;
using ActivePrint.Helpers;

namespace ActivePrint.Internals
{
	/// <summary>
	/// Settings are stored as values under HKCU\Software\ActivePrint, booleans as "True" or "False"
	/// strings; the print queue is kept as printqueueclass.xml beside the executable, where the
	/// desktop takes it over ActiveSync.
	/// </summary>
	internal class Settings
	{
		public static Settings Default
		{
			// Each access returns a new stateless instance; every read goes to the registry.
			get { return new Settings(); }
		}

		private Settings()
		{
		}

		private static RegistryKey ActivePrintRoot
		{
			get { return Registry.CurrentUser.CreateSubKey(@"Software\ActivePrint"); }
		}

		private static RegistryKey WirelessServersRoot
		{
			get { return Registry.CurrentUser.CreateSubKey(@"Software\ActivePrint\WirelessServers"); }
		}

		/// <summary>
		/// Keys are closed after each use, so a value the desktop wrote meanwhile is read.
		/// </summary>
		private static object GetValue(RegistryKey key, string name, object defaultValue)
		{
			object value = key.GetValue(name, defaultValue);
			key.Close();
			return value;
		}

		private static void SetValue(RegistryKey key, string name, object value)
		{
			key.SetValue(name, value);
			key.Close();
		}

		/// <summary>
		/// Removes every stored value and server; afterwards each setting reads back its default.
		/// </summary>
		public static void ResetSettings()
		{
			ActivePrintRoot.Close();
			Registry.CurrentUser.DeleteSubKeyTree(@"Software\ActivePrint");
		}

		public string ActivePrintExecutable
		{
			get { return Assembly.GetExecutingAssembly().Location; }
		}

		private string PrintQueueFile
		{
			get { return Path.Combine(Path.GetDirectoryName(ActivePrintExecutable), "printqueueclass.xml"); }
		}

		/// <summary>
		/// A new queue is read from the file on every access; no file gives an empty queue.
		/// </summary>
		public PrintQueueClass PrintQueueClass
		{
			get
			{
				if (!File.Exists(PrintQueueFile))
					return new PrintQueueClass();

				return PrintQueueClass.LoadQueue(FileEx.ReadAllBytes(PrintQueueFile));
			}
		}

		public void SaveQueueClass(PrintQueueClass pqc)
		{
			FileEx.WriteAllBytes(PrintQueueFile, pqc.XMLData);
		}

		/// <summary>
		/// Written by the desktop when the device connects; empty until then.
		/// </summary>
		public string DefaultPrinter
		{
			get { return (string)GetValue(ActivePrintRoot, "DefaultPrinter", string.Empty); }
		}

		/// <summary>
		/// The desktop's installed printers, written when the device connects; empty until then.
		/// </summary>
		public string[] Printers
		{
			get { return (string[])GetValue(ActivePrintRoot, "Printers", new string[0]); }
		}

		public bool TutorialHasBeenRead
		{
			get { return bool.Parse((string)GetValue(ActivePrintRoot, "TutorialHasBeenRead", bool.FalseString)); }
			set { SetValue(ActivePrintRoot, "TutorialHasBeenRead", value.ToString()); }
		}

		/// <summary>
		/// The key the desktop authorises this device by: made on the first read, then kept.
		/// </summary>
		public string Signature
		{
			get
			{
				string signature = (string)GetValue(ActivePrintRoot, "Signature", string.Empty);
				if (signature == string.Empty)
				{
					signature = Guid.NewGuid().ToString();
					SetValue(ActivePrintRoot, "Signature", signature);
				}
				return signature;
			}
		}

		/// <summary>
		/// Server address to port, the port kept as text.
		/// </summary>
		public NameValueCollection WirelessServers
		{
			get
			{
				NameValueCollection servers = new NameValueCollection();
				RegistryKey root = WirelessServersRoot;
				foreach (string address in root.GetValueNames())
				{
					servers.Add(address, (string)root.GetValue(address, string.Empty));
				}
				root.Close();
				return servers;
			}
		}

		/// <summary>
		/// Adds the server, or changes its port when it is already listed.
		/// </summary>
		public void AddServer(string address, int port)
		{
			SetValue(WirelessServersRoot, address, port.ToString());
		}

		public void DeleteServer(string address)
		{
			RegistryKey root = WirelessServersRoot;
			root.DeleteValue(address, false);
			root.Close();
		}
	}
}
