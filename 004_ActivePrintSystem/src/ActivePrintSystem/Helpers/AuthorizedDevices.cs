/*
 * Keeps the authorized device signatures as a multi-string value named AuthorizedDevices in the
 * application's per-user registry key. Every member reads the value again through Devices, which
 * turns a missing value or any read error into null. Adding and removing write the whole list
 * back.
 */
using System;
using System.Security.Permissions;
using Microsoft.Win32;
using System.Windows.Forms;
using System.Collections;

namespace ActivePrintSystem.Helpers
{
	internal class AuthorizedDevices
	{
		private static string[] Devices
		{
			get
			{
				try
				{
					// A value that is not a string array makes the cast throw, and the catch then
					// gives null.
					return (string[])Application.UserAppDataRegistry.GetValue("AuthorizedDevices", null);
				}
				catch(Exception e)
				{
					e.ToString();
					return null;
				}
			}
		}

		public static string[] AuthorizedDeviceList
		{
			get
			{
				if(Devices == null)
				{
					// Returns an empty array instead of null, so callers can iterate without a
					// null check.
					return (string[])new ArrayList().ToArray(typeof(string));
				}
				else
				{
					return Devices;
				}
			}
		}

		public static void AddDevice (string sig)
		{
			if(Devices != null)
			{
				ArrayList dev = new ArrayList(Devices);
				// Duplicates are not checked, so adding a signature that is already there stores
				// it twice.
				dev.Add(sig);
				Application.UserAppDataRegistry.SetValue("AuthorizedDevices", (string[])dev.ToArray(typeof(string)), RegistryValueKind.MultiString);
			}
			else
			{
				ArrayList dev = new ArrayList();
				dev.Add(sig);
				Application.UserAppDataRegistry.SetValue("AuthorizedDevices", (string[])dev.ToArray(typeof(string)), RegistryValueKind.MultiString);
			}
		}

		public static void RemoveDevice (string sig)
		{
			if(Devices != null)
			{
				ArrayList dev = new ArrayList(Devices);
				// Removes only the first exact, case-sensitive match; an absent signature changes
				// nothing, but the value is still written back.
				dev.Remove(sig);
				Application.UserAppDataRegistry.SetValue("AuthorizedDevices", (string[])dev.ToArray(typeof(string)), RegistryValueKind.MultiString);
			}
		}

		public static bool DeviceIsAuthorized(string sig)
		{
			if(Devices != null)
			{
				ArrayList dev = new ArrayList(Devices);
				return dev.Contains(sig);
			}
			else
				return false;
		}
	}
}
