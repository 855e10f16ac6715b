using System.Drawing;
using System.Resources;

namespace ActivePrintSystem.Properties
{
    /// <summary>
    /// Strongly typed access to Resources.resx: the tray icon, the trial notice document and the
    /// product's web addresses.
    /// </summary>
    internal class Resources
    {
        private static ResourceManager _manager;

        private static ResourceManager ResourceManager
        {
            get
            {
                if (_manager == null)
                    _manager = new ResourceManager("ActivePrintSystem.Properties.Resources", typeof(Resources).Assembly);
                return _manager;
            }
        }

        public static Icon notifyicon
        {
            get { return (Icon)ResourceManager.GetObject("notifyicon"); }
        }

        /// <summary>
        /// The trial notice as an RTF document.
        /// </summary>
        public static byte[] APTrial
        {
            get { return (byte[])ResourceManager.GetObject("APTrial"); }
        }

        public static string ActivePrintTutorial
        {
            get { return ResourceManager.GetString("ActivePrintTutorial"); }
        }

        public static string ActivePrintx5ServiceSite
        {
            get { return ResourceManager.GetString("ActivePrintx5ServiceSite"); }
        }

        public static string ActivationURL
        {
            get { return ResourceManager.GetString("ActivationURL"); }
        }
    }
}
