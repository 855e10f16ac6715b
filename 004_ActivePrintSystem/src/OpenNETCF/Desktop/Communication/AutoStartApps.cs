using System;
using System.Collections;
using Microsoft.Win32;

namespace OpenNETCF.Desktop.Communication
{
	/// <summary>
	/// A collection representing the applications which start automatically when a 
	/// Windows CE device reboots.
	/// </summary>
	internal class AutoStartApps : CollectionBase
	{
		private string m_key;

		/// <summary>
		/// Loads every value under the key into the list. Any failure, including a missing key, is
		/// swallowed and leaves the list as far as it got.
		/// </summary>
		internal AutoStartApps(string RegKey)
		{
			m_key =RegKey;

			string[] apps=null;

			try
			{
				// open the key
				RegistryKey key = Registry.LocalMachine.OpenSubKey(m_key);
				
				// create an string array to receive the value names
				apps = new string[key.ValueCount];

				// create an string array to receive the value names
				string[] names = key.GetValueNames();
				// apps is used only for its length, which comes from the same key as names.
				for (int i=0;i<apps.Length;i++)
				{
					// iterate them, load the value for each value name
					List.Add((string) key.GetValue(names[i]));
				}
				key.Close();
			}
			catch (Exception) {}
		}

		/// <summary>Add an application</summary>
		/// <param name="AppPath">the path of the application file relative to the device</param>
		public void Add(string AppPath)
		{
			// open the key for writing
			RegistryKey key = Registry.LocalMachine.OpenSubKey(m_key, true);
			// A fresh GUID value name for each add lets the same path be added more than once.
			key.SetValue(  Guid.NewGuid().ToString(), AppPath);
			key.Close();

			List.Add(AppPath);
		}

		/// <summary>Removes an application</summary>
		/// <param name="AppPath">the path of the application file relative to the device</param>
		public void Remove(string AppPath)
		{
			// open the key for writing
			RegistryKey key = Registry.LocalMachine.OpenSubKey(m_key, true);

			string[] names = key.GetValueNames();
			for (int i=0;i<names.Length;i++)
			{
				// Paths compare case-insensitively. Only the first matching value is deleted,
				// mirroring List.Remove, which drops the first equal entry.
				if (string.Compare((string) key.GetValue(names[i]), AppPath, true)==0)
				{
					key.DeleteValue(names[i], false);
					break;
				}
			}
			key.Close();
			List.Remove(AppPath);
		}

		/// <summary>Clears the list of applications</summary>
		public void Clear()
		{
			// open the key for writing
			RegistryKey key = Registry.LocalMachine.OpenSubKey(m_key, true);

			string[] names = key.GetValueNames();
			for (int i=0;i<names.Length;i++)
			{
				// With false, a value that is already gone is ignored instead of throwing.
				key.DeleteValue(names[i], false);
			}
			key.Close();
			List.Clear();
		}

		/// <summary>
		/// Deletes an application from the auto start registry
		/// </summary>
		/// <param name="Index">the index of the app to delete</param>
		public void RemoveAt(int Index)
		{
			// An out-of-range index throws here, before the registry is touched.
			string AppPath = (string) List[Index];

			// open the key for writing
			RegistryKey key = Registry.LocalMachine.OpenSubKey(m_key, true);

			string[] names = key.GetValueNames();
			for (int i=0;i<names.Length;i++)
			{
				if (string.Compare((string) key.GetValue(names[i]), AppPath, true)==0)
				{
					key.DeleteValue(names[i], false);
					break;
				}
			}
			key.Close();
			List.RemoveAt(Index);
		}
		/// <summary>
		/// Retrieves an app by index
		/// </summary>
		public string this[int index]
		{
			get {return (string) List[index];}
		}
	}
}
