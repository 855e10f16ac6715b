// Stand-in for OpenNETCF.Desktop.Communication.CERegistryKey (a key of the device's registry),
// compiled into 004. The device's registry is this machine's registry: a root key is the
// Microsoft.Win32 base key of the same handle (HKEY_CURRENT_USER is HKCU here), where a mobile
// client running here keeps its settings. Only the members 004 calls are here.
using Microsoft.Win32;

namespace OpenNETCF.Desktop.Communication
{
	internal class CERegistryKey
	{
		private RegistryKey m_key;

		/// <summary>
		/// A root key of the device registry, by its handle (e.g. 0x80000001, HKEY_CURRENT_USER).
		/// </summary>
		internal CERegistryKey(uint hKey, string name, bool open, bool isRoot)
		{
			m_key = RegistryKey.OpenBaseKey((RegistryHive)unchecked((int)hKey), RegistryView.Default);
		}

		private CERegistryKey(RegistryKey key)
		{
			m_key = key;
		}

		/// <summary>
		/// Opens the subkey for writing, creating it when missing.
		/// </summary>
		public CERegistryKey CreateSubKey(string subkey)
		{
			return new CERegistryKey(m_key.CreateSubKey(subkey));
		}

		/// <summary>
		/// A string[] is written as a multi-string, a string as a string, an int as a DWord.
		/// </summary>
		public void SetValue(string name, object value)
		{
			m_key.SetValue(name, value);
		}

		public void Close()
		{
			m_key.Close();
		}
	}
}
