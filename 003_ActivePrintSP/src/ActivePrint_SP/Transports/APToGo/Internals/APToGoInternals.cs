/*
 * Finds the APToGo executable to export. A "Source" value under the current user's registry key
 * takes precedence; otherwise APToGo.exe beside the running application is used. A path is
 * returned only if its file exists, else the empty string.
 */
using System;
using System.Windows.Forms;
using System.IO;
using InTheHand.Win32;
using OpenNETCF.Windows.Forms;

namespace ActivePrint_SP.Transports.APToGo.Internals
{
  class APToGoInternals
  {
    private static RegistryKey APToGoRoot
    {
      // CreateSubKey opens the key, creating it when missing; each caller must Close the key it
      // gets.
      get { return Registry.CurrentUser.CreateSubKey(@"Software\ActivePrintToGo"); }
    }

    public static String APToGoSource
    {
      get
      {
        RegistryKey root = APToGoRoot;
        String regAPToGoLocation = ((String)root.GetValue("Source", String.Empty));
        root.Close();
        if (regAPToGoLocation == String.Empty)
        {
          string runningLocation = Path.Combine(ApplicationEx.StartupPath, "APToGo.exe");
          if (File.Exists(runningLocation))
            return runningLocation;
          return String.Empty;
        }
        else
        {
          if (File.Exists(regAPToGoLocation))
            return regAPToGoLocation;
          return String.Empty;
        }

      }
    }

    public static bool APToGoInstalled
    {
      get
      {
        // Any exception while resolving the source, such as a registry failure, counts as not
        // installed.
        try
        {
          // if there is no source, then it's not currently installed.
          if (APToGoSource == String.Empty)
            return false;

          return true;
        }
        catch (Exception ex)
        {
          ex.ToString();
          return false;
        }
      }
    }
  }
}
