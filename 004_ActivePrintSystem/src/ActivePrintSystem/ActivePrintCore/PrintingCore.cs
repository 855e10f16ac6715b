/*
 * Prints a file either through a native print library or, for web pages and images, by launching a
 * helper executable, and can convert device documents before printing. The settings route makes
 * the job's printer, or a configured fallback, the system default, prints, and puts the earlier
 * default back in a finally block; the native print call itself takes no printer name. The nested
 * conversion class reads a device id from a native library, looks up that device's filter for the
 * file's extension in the current user's registry, and passes the class id it finds to a native
 * converter. Conversion returns the new path on success and the original path otherwise.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections;
using System.Text;
using Microsoft.Win32;
using System.IO;
using System.Diagnostics;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace ActivePrintSystem.ActivePrintCore
{
	internal class PrintingCore
	{
		/// <summary>
		/// Requires a non-null job. If neither the job's printer nor the configured fallback is
		/// installed, the default printer is left as it was and the file prints there.
		/// </summary>
		public static void PrintWithSettings (string full_path, PrintQueueClass.PrintJobClass job)
		{
			// Read before any switch so the finally block can put it back even when printing
			// throws.
			string previous_printer = GetDefaultPrinter();
			try
			{
				if(PrinterExists(job.PrinterName))
					SetDefaultPrinter(job.PrinterName);
				else if(PrinterExists(Internals.Settings.Default.DefaultActivePrintPrinter))
					SetDefaultPrinter(Internals.Settings.Default.DefaultActivePrintPrinter);

				// The helper executable receives only the path, so the job's copies, quality,
				// colour and orientation apply only on the native route.
				string extension = Path.GetExtension(full_path);
				if(IsBrowserPrinted(extension))
					PrintHTMLException(full_path);
				else
					Pinvoke.PrintWithSettingsNat(full_path, job.Copies, job.PrintQualityInt32, job.ColorTypeInt32, job.PaperOrientationInt32);
			}
			catch(Exception)
			{
				// Rethrown, so the caller logs the job as failed; the finally block still restores
				// the previous default.
				throw;
			}
			finally
			{
				SetDefaultPrinter(previous_printer);
			}
		}

		/// <summary>
		/// Compares each installed printer name with ==, an exact, case-sensitive match; a null
		/// name matches nothing and gives false.
		/// </summary>
		private static bool PrinterExists (string name)
		{
			foreach(string printer in PrinterSettings.InstalledPrinters)
			{
				if(printer == name)
					return true;
			}
			return false;
		}

		public static void PrintWithDefaults (string full_path)
		{
			string extension = Path.GetExtension(full_path);
			if(IsBrowserPrinted(extension))
			{
				PrintHTMLException(full_path);
				return;
			}
			Pinvoke.PrintWithDefaultsNat(full_path);
		}

		/// <summary>
		/// Substring tests on the raw extension, so case matters and partial matches count: .html
		/// and .shtml match through htm, while .JPG matches nothing. An empty extension gives
		/// false.
		/// </summary>
		private static bool IsBrowserPrinted (string extension)
		{
			return extension.Contains("htm")
				|| extension.Contains("jpg")
				|| extension.Contains("jpeg")
				|| extension.Contains("gif")
				|| extension.Contains("png");
		}

		/// <summary>
		/// Runs HTMLPrinter.exe from the application's startup folder and quotes the path so that
		/// spaces keep it one argument. It blocks for at most two minutes (120000 ms); Close only
		/// releases the process handle, so a helper still running after that keeps running.
		/// </summary>
		private static void PrintHTMLException (string full_path)
		{
			Process printer_process = new Process();
			printer_process.StartInfo.FileName = Path.Combine(Application.StartupPath, "HTMLPrinter.exe");
			printer_process.StartInfo.Arguments = "\"" + full_path + "\"";
			printer_process.Start();
			printer_process.WaitForExit((int)new TimeSpan(0, 2, 0).TotalMilliseconds);
			printer_process.Close();
		}

		/// <summary>
		/// Passes a 1024-character buffer and does not check the returned success flag, so the
		/// result is whatever the call wrote, or an empty string if it wrote nothing.
		/// </summary>
		public static string GetDefaultPrinter ()
		{
			StringBuilder sb = new StringBuilder(1024);
			int size = 1024;
			Pinvoke.GetDefaultPrinter(sb, ref size);
			return sb.ToString();
		}

		public static void SetDefaultPrinter (string printername)
		{
			Pinvoke.SetDefaultPrinter(printername);
		}

		/// <summary>
		/// ConvertNat marshals its strings as ANSI and the two print calls as Unicode; the print
		/// and converter library names come from ActivePrintCoreInfo constants.
		/// </summary>
		private class Pinvoke
		{
			private const string winspool_library = "winspool.drv";

			[DllImport(ActivePrintCoreInfo.replfiltlib, EntryPoint = "ConvertNat", CharSet = CharSet.Ansi)]
			public static extern int ConvertNat(string source_file, string dest_file, string clsid_str);

			[DllImport(ActivePrintCoreInfo.apnativelib, EntryPoint = "PrintWithSettingsNat", CharSet = CharSet.Unicode)]
			public static extern void PrintWithSettingsNat(string path, int copies, int printqual, int color, int orient);

			[DllImport(ActivePrintCoreInfo.apnativelib, EntryPoint = "PrintWithDefaultsNat", CharSet = CharSet.Unicode)]
			public static extern void PrintWithDefaultsNat(string file);

			[DllImport(winspool_library, EntryPoint = "GetDefaultPrinter", CharSet = CharSet.Auto, SetLastError = true)]
			public static extern bool GetDefaultPrinter(StringBuilder pszBuffer, ref int size);

			[DllImport(winspool_library, EntryPoint = "SetDefaultPrinter", CharSet = CharSet.Auto, SetLastError = true)]
			public static extern bool SetDefaultPrinter(string Name);
		}

		/// <summary>
		/// A device id counts only when it is non-empty and not "0"; otherwise a fixed table of six
		/// extensions takes the place of the registry lookup.
		/// </summary>
		public class ActiveSyncConversion
		{
			private const string ceutil_library = "ceutil.dll";
			[DllImport(ceutil_library)]
			private static extern int CeGetSelectedDeviceId();
			[DllImport(ceutil_library)]
			private static extern int CeGetDeviceId();

			/// <summary>
			/// True when the native library loads and the call returns; only a missing library is
			/// caught, so any other failure reaches the caller.
			/// </summary>
			public static bool RAPIAvailable
			{
				get
				{
					try
					{
						CeGetSelectedDeviceId();
						return true;
					}
					catch(DllNotFoundException ex)
					{
						ex.ToString();
						return false;
					}
				}
			}

			/// <summary>
			/// The output name joins the input's base name with the converter's registered
			/// extension: if NewExtension holds doc, C:\in\report.pwd becomes
			/// output_dir\report.doc. Any ConvertNat result other than 1 returns the original path,
			/// so the caller prints that file unconverted.
			/// </summary>
			public static string ConvertFile (string file, string output_dir)
			{
				string device_id = SelectedDeviceId;
				if(device_id == string.Empty)
					device_id = DeviceId;
				if(device_id != string.Empty && device_id != "0")
				{
					string guid = GetCLSID(file, device_id);
					string ext = GetConvertedExtension(guid);
					string output_path = Path.Combine(output_dir, Path.GetFileNameWithoutExtension(file) + ext);

					if(Pinvoke.ConvertNat(file, output_path, guid) == 1)
						return output_path;
					else
						return file;

				}
				else		//use universal converter hack
				{
					string guid = GetCLSID(file);
					string ext = GetConvertedExtension(guid);
					string output_path = Path.Combine(output_dir, Path.GetFileNameWithoutExtension(file) + ext);

					if(Pinvoke.ConvertNat(file, output_path, guid) == 1)
						return output_path;
					else
						return file;
				}
			}
		
			public static bool ShouldConvert (string file)
			{
				try
				{
					string device_id = SelectedDeviceId;

					//if selected device id is empty, use device id
					if(device_id == string.Empty)
						device_id = DeviceId;
                
					if(device_id != string.Empty && device_id != "0")
					{
						string extension = Path.GetExtension(file);

						StringBuilder sb = new StringBuilder();
						// The extension keeps its leading dot and its case here, unlike the
						// fallback branch, which lowercases it.
						sb.AppendFormat("Software\\Microsoft\\Windows CE Services\\Partners\\{0}\\Filters\\{1}", device_id, extension);

						RegistryKey rk = Registry.CurrentUser.OpenSubKey(sb.ToString(), false);
						if(rk == null)
						{
							return false;
						}

						// A missing DefaultExport value names no converter, so it reads as "Binary
						// Copy" and the file is printed as it is.
						if((string)rk.GetValue("DefaultExport", "Binary Copy") == "Binary Copy")
						{
							rk.Close();
							return false;
						}
						else
						{
							rk.Close();
							return true;
						}
					}
					else	//use universal converter hack
					{
						// These are the same six extensions that GetCLSID(file) maps to a class
						// id, so a file approved here has one in the fallback branch of
						// ConvertFile.
						string extension = Path.GetExtension(file).ToLower();
						if(extension == ".psw")
							return true;
						if(extension == ".pwd")
							return true;
						if(extension == ".pwi")
							return true;
						if(extension == ".pwt")
							return true;
						if(extension == ".pxl")
							return true;
						if(extension == ".pxt")
							return true;
						return false;
					}
				}
				catch (DllNotFoundException ex)
				{
					ex.ToString();
					return false;
				}
				catch(Exception ex)
				{
					ex.ToString();
					return false;
				}
			}

			/// <summary>
			/// Gives true only when the extension's subkey exists and its DefaultExport value is
			/// exactly "Binary Copy"; any registry error, including a missing key, is caught and
			/// gives false.
			/// </summary>
			private static bool ExtensionExportIsFound (string path, string extension)
			{
				try 
				{
					ArrayList filterList = new ArrayList(Registry.CurrentUser.OpenSubKey(path, false).GetSubKeyNames());
					if(!filterList.Contains(extension))
						return false;

					string ext_key = path + '\\' + extension;
					ArrayList extensionValueNames = new ArrayList(Registry.CurrentUser.OpenSubKey(ext_key, false).GetValueNames());
					
					if(!extensionValueNames.Contains("DefaultExport"))
						return false;

					if((string)Registry.CurrentUser.OpenSubKey(ext_key, false).GetValue("DefaultExport") == "Binary Copy")
						return true;

					return false;
				}
				catch
				{
					return false;
				}
			}

			/// <summary>
			/// Formats the native id as uppercase hex without padding, so 6699 becomes 1A2B and -1
			/// becomes FFFFFFFF; 0 gives "0", which callers reject. Any exception gives an empty
			/// string.
			/// </summary>
			private static string SelectedDeviceId
			{
				get
				{
					try
					{
						StringBuilder sb = new StringBuilder();
						sb.AppendFormat("{0:X}", CeGetSelectedDeviceId());
						if(sb.Length > 8)
							sb.Insert(0, '0');
						return sb.ToString();
					}
					catch(DllNotFoundException ex)
					{
						ex.ToString();
						return string.Empty;
					}
					catch (Exception ex)
					{
						ex.ToString();
						return string.Empty;
					}
				}
			}

			/// <summary>
			/// Same formatting as SelectedDeviceId; callers read it only when the selected id comes
			/// back empty.
			/// </summary>
			private static string DeviceId
			{
				get
				{
					try
					{
						StringBuilder sb = new StringBuilder();
						sb.AppendFormat("{0:X}", CeGetDeviceId());
						if(sb.Length > 8)
							sb.Insert(0, '0');
						return sb.ToString();
					}
					catch(DllNotFoundException ex)
					{
						ex.ToString();
						return string.Empty;
					}
					catch (Exception ex)
					{
						ex.ToString();
						return string.Empty;
					}
				}
			}

			/// <summary>
			/// Maps six extensions, compared in lower case, to fixed class id strings; any other
			/// extension gives an empty string.
			/// </summary>
			private static string GetCLSID (string file)
			{
				string extension = Path.GetExtension(file).ToLower();
				if(extension == ".psw")
					return "{4D3E2EED-9B22-11D0-82A3-00AA00C267C1}";
				if(extension == ".pwd")
					return "{4D3E2CF9-9B22-11D0-82A3-00AA00C267C1}";
				if(extension == ".pwi")
					return "{4D3E2EE6-9B22-11D0-82A3-00AA00C267C1}";
				if(extension == ".pwt")
					return "{4D3E2CF1-9B22-11D0-82A3-00AA00C267C1}";
				if(extension == ".pxl")
					return "{DA01ED8d-97E8-11cf-8011-00A0C40A8F78}";
				if(extension == ".pxt")
					return "{AF780491-0F75-11d1-9674-00AA00B51CC2}";

				return string.Empty;
			}

			private static string GetConvertedExtension (string clsid)
			{
				// Looks up the converter under the classes root by class id and puts a dot before
				// its NewExtension value, so doc becomes .doc.
				string converter_clsid_path = @"CLSID\" + clsid + @"\PegasusFilter";
				RegistryKey rk_clsid = Registry.ClassesRoot.OpenSubKey(converter_clsid_path);
				string ext = (string)rk_clsid.GetValue("NewExtension");
				rk_clsid.Close();
				return '.' + ext;
			}

			//gets the correct clsid for filtering the file
			//based on the settings configured in RAPI
			private static string GetCLSID (string file, string device_id)
			{
				string extension = Path.GetExtension(file);

				// Takes the class id directly from the device's DefaultExport value for this
				// extension, the same key that ShouldConvert checks.
				string dev_file_ext_path = "Software\\Microsoft\\Windows CE Services\\Partners\\" + device_id + "\\Filters\\" + extension ;
			
				RegistryKey filterDevice = Registry.CurrentUser.OpenSubKey(dev_file_ext_path);
				string guid = (string)filterDevice.GetValue("DefaultExport");
				filterDevice.Close();

				return guid;
			}
		}
	}
}
