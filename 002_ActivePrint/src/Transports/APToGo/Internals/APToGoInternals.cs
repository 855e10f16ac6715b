/*
 * Locates the runner executable that gets copied to storage cards. The Source value under the
 * current user's ActivePrintToGo registry key is used when it is set; otherwise the program's
 * startup folder is tried. APToGoInstalled reports whether the lookup found an existing file.
 */
using System;
using System.IO;
using InTheHand.Win32;
using ActivePrint.Helpers;
using OpenNETCF.Windows.Forms;

namespace ActivePrint.Transports.APToGo.Internals
{
  class APToGoInternals
  {
    static RegistryKey APToGoRoot
    {
      // CreateSubKey opens the key and creates it if absent, so every caller must Close what it
      // gets.
      get { return Registry.CurrentUser.CreateSubKey(@"Software\ActivePrintToGo"); }
    }

    public static string APToGoSource
    {
      get 
      { 
        RegistryKey root = APToGoRoot;
        string hostpath = (string)root.GetValue("Source", string.Empty);
        root.Close();

        // Only an empty registry value falls back to the startup folder.
        if (hostpath == string.Empty)
        {
          string assemblypath = Path.Combine(ApplicationEx.StartupPath, "APToGo.exe");
          if (File.Exists(assemblypath))
            return assemblypath;

          return String.Empty;
        }

        // A registry path that is set but does not exist gives an empty result, without trying the
        // startup folder.
        if (File.Exists(hostpath))
          return hostpath;

        return String.Empty;
      }
    }

    public static bool APToGoInstalled
    {
      get
      {
        try
        {
          if (APToGoSource == String.Empty)
            return false;

          return true;
        }
        catch(Exception ex)
        {
          ex.ToString();
          return false;
        }
      }
    }
  }
}
