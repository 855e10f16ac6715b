/*
 * Reads and writes the application's per-user options as named values under
 * Application.UserAppDataRegistry, so nothing is cached in the object. Default hands out a fresh
 * instance on each access, and every getter reads the key directly, returning a built-in fallback
 * when the value is absent. Booleans are stored as the strings "True" or "False" and parsed back
 * with bool.Parse, the port is stored as a DWORD, and the stored handle as a decimal string. Reset
 * wipes the values so that later reads return those fallbacks.
 */
#region Using Statements

using System.Windows.Forms;
using Microsoft.Win32;

#endregion

namespace ActivePrintSystem.Internals
{
    internal class Settings
    {
        /// <summary>
        /// A new object per call costs nothing because the class holds no fields; every instance
        /// reads and writes the same registry key.
        /// </summary>
        public static Settings Default
        {
            get { return new Settings(); }
        }

        #region Ctor/Property

        private Settings()
        {
        }

        private RegistryKey ActivePrintRoot
        {
            get { return System.Windows.Forms.Application.UserAppDataRegistry; }
        }

        #endregion

        /// <summary>
        /// Removes every value under the key, so each property afterwards returns its fallback;
        /// subkeys are left in place, and passing false means a value that is already gone does not
        /// throw.
        /// </summary>
        public void Reset()
        {
            foreach (string value_name in ActivePrintRoot.GetValueNames())
            {
                ActivePrintRoot.DeleteValue(value_name, false);
            }
        }

        #region Settings

        public string DefaultActivePrintPrinter
        {
            get
            {
                // The fallback argument is evaluated before GetValue runs, so the system default
                // printer is queried on every read, even when a printer name is stored.
                return (string)ActivePrintRoot.GetValue("DefaultActivePrintPrinter",
                ActivePrintSystem.ActivePrintCore.PrintingCore.GetDefaultPrinter());
            }
            set
            {
                ActivePrintRoot.SetValue("DefaultActivePrintPrinter", value, RegistryValueKind.String);
            }
        }

        public int WirelessListenerPort
        {
            get
            {
                // A DWORD value comes back boxed as an int, which is what lets this cast work;
                // 8000 is returned when nothing is stored.
                return (int)ActivePrintRoot.GetValue("WirelessListenerPort", 8000);
            }
            set
            {
                ActivePrintRoot.SetValue("WirelessListenerPort", value, RegistryValueKind.DWord);
            }
        }

        public bool WirelessSecurityEnabled
        {
            get
            {
                // The default is passed in its string form so stored and missing values both go
                // through the same bool.Parse call, which ignores letter case.
                return bool.Parse((string)ActivePrintRoot.GetValue("WirelessSecurityEnabled", bool.FalseString));
            }
            set
            {
                ActivePrintRoot.SetValue("WirelessSecurityEnabled", value.ToString(), RegistryValueKind.String);
            }
        }

        public bool WirelessPrintingEnabled
        {
            get
            {
                return bool.Parse((string)ActivePrintRoot.GetValue("WirelessPrintingEnabled", bool.TrueString));
            }
            set
            {
                ActivePrintRoot.SetValue("WirelessPrintingEnabled", value.ToString(), RegistryValueKind.String);
            }
        }

        public bool HasReadTutorial
        {
            get
            {
                return bool.Parse((string)ActivePrintRoot.GetValue("HasReadTutorial", bool.FalseString));
            }
            set
            {
                ActivePrintRoot.SetValue("HasReadTutorial", value.ToString(), RegistryValueKind.String);
            }
        }

        public bool FirstRunDisabled
        {
            get
            {
                return bool.Parse((string)ActivePrintRoot.GetValue("FirstRunDisabled", bool.FalseString));
            }
            set
            {
                ActivePrintRoot.SetValue("FirstRunDisabled", value.ToString(), RegistryValueKind.String);
            }
        }

        public bool ActiveSyncPrintingEnabled
        {
            get
            {
                return bool.Parse((string)ActivePrintRoot.GetValue("ActiveSyncPrintingEnabled", bool.TrueString));
            }
            set
            {
                ActivePrintRoot.SetValue("ActiveSyncPrintingEnabled", value.ToString(), RegistryValueKind.String);
            }
        }

        public bool HasInstalledADevice
        {
            get
            {
                return bool.Parse((string)ActivePrintRoot.GetValue("HasInstalledADevice", bool.FalseString));
            }
            set
            {
                ActivePrintRoot.SetValue("HasInstalledADevice", value.ToString(), RegistryValueKind.String);
            }
        }

        public bool TrialMessageHasBeenPrinted
        {
            get
            {
                return bool.Parse((string)ActivePrintRoot.GetValue("TrialMessageHasBeenPrinted", bool.FalseString));
            }
            set
            {
                ActivePrintRoot.SetValue("TrialMessageHasBeenPrinted", value.ToString(), RegistryValueKind.String);
            }
        }

        public System.IntPtr StoredHandle
        {
            get
            {
                try
                {
                    // When no value is stored, or the text is not a valid 64-bit integer,
                    // long.Parse throws and the catch turns that into IntPtr.Zero.
                    return new System.IntPtr(long.Parse((string)ActivePrintRoot.GetValue("StoredHandle", string.Empty)));
                }
                catch (System.Exception ex)
                {
                    ex.ToString();
                    return System.IntPtr.Zero;
                }
            }
            set
            {
                // Zero is never written: storing it deletes the value instead, and the getter maps
                // a missing value back to Zero, so the two directions agree.
                if (value != System.IntPtr.Zero)
                    ActivePrintRoot.SetValue("StoredHandle", value.ToInt64().ToString(), RegistryValueKind.String);
                else
                    ActivePrintRoot.DeleteValue("StoredHandle", false);
            }
        }
        #endregion
    }
}
