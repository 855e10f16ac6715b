// Stand-in for InTheHand.Win32's registry classes (mobile library, not served): hands on to
// Microsoft.Win32, so the device registry is this machine's registry.
using System;

namespace InTheHand.Win32
{
	public static class Registry
	{
		/// <summary>
		/// Both roots are this process's desktop hives, so settings the mobile code writes stay in
		/// this machine's registry, not a device's.
		/// </summary>
		public static readonly RegistryKey CurrentUser = new RegistryKey(Microsoft.Win32.Registry.CurrentUser);
		public static readonly RegistryKey ClassesRoot = new RegistryKey(Microsoft.Win32.Registry.ClassesRoot);
	}

	public sealed class RegistryKey
	{
		private Microsoft.Win32.RegistryKey _key;

		internal RegistryKey(Microsoft.Win32.RegistryKey key)
		{
			_key = key;
		}

		public RegistryKey CreateSubKey(string subkey)
		{
			return new RegistryKey(_key.CreateSubKey(subkey));
		}

		public void DeleteSubKeyTree(string subkey)
		{
			_key.DeleteSubKeyTree(subkey);
		}

		public object GetValue(string name, object defaultValue)
		{
			return _key.GetValue(name, defaultValue);
		}

		public string[] GetValueNames()
		{
			return _key.GetValueNames();
		}

		public void SetValue(string name, object value)
		{
			_key.SetValue(name, value);
		}

		public void DeleteValue(string name, bool throwOnMissingValue)
		{
			_key.DeleteValue(name, throwOnMissingValue);
		}

		public void Close()
		{
			_key.Close();
		}
	}
}
