namespace ActivePrint.Properties {
    /// <summary>
    /// Localized Strings
    /// </summary>
    internal class Resources {
        private static System.Resources.ResourceManager resourceMan;
        private static System.Globalization.CultureInfo resourceCulture;
        internal Resources() {
        }
        /// <summary>
        /// Returns the cached ResourceManager instance used by this class.
        /// </summary>
        internal static System.Resources.ResourceManager ResourceManager {
            get {
                if ((object.ReferenceEquals(resourceMan, null))) {
                    System.Resources.ResourceManager temp = new System.Resources.ResourceManager("ActivePrint.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        /// <summary>
        /// Overrides the current thread's CurrentUICulture property for all
        /// resource lookups using this strongly typed resource class.
        /// </summary>
        internal static System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        internal static string ActivePrintSite {
            get {
                return ResourceManager.GetString("ActivePrintSite", resourceCulture);
            }
        }
        internal static string ActivePrintTutorialURL {
            get {
                return ResourceManager.GetString("ActivePrintTutorialURL", resourceCulture);
            }
        }
        /// <summary>
        /// System.Drawing.Icon similar to (Icon)
        /// </summary>
        internal static System.Drawing.Icon appointment16 {
            get {
                object obj = ResourceManager.GetObject("appointment16", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        /// <summary>
        /// System.Drawing.Icon similar to (Icon)
        /// </summary>
        internal static System.Drawing.Icon blankicon {
            get {
                object obj = ResourceManager.GetObject("blankicon", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        /// <summary>
        /// System.Drawing.Icon similar to (Icon)
        /// </summary>
        internal static System.Drawing.Icon bmp {
            get {
                object obj = ResourceManager.GetObject("bmp", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        /// <summary>
        /// System.Drawing.Icon similar to (Icon)
        /// </summary>
        internal static System.Drawing.Icon contact16 {
            get {
                object obj = ResourceManager.GetObject("contact16", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        /// <summary>
        /// System.Drawing.Icon similar to (Icon)
        /// </summary>
        internal static System.Drawing.Icon email16 {
            get {
                object obj = ResourceManager.GetObject("email16", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        /// <summary>
        /// System.Drawing.Icon similar to (Icon)
        /// </summary>
        internal static System.Drawing.Icon excel16 {
            get {
                object obj = ResourceManager.GetObject("excel16", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        /// <summary>
        /// System.Drawing.Icon similar to (Icon)
        /// </summary>
        internal static System.Drawing.Icon gif {
            get {
                object obj = ResourceManager.GetObject("gif", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        /// <summary>
        /// System.Drawing.Icon similar to (Icon)
        /// </summary>
        internal static System.Drawing.Icon html {
            get {
                object obj = ResourceManager.GetObject("html", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        /// <summary>
        /// System.Drawing.Icon similar to (Icon)
        /// </summary>
        internal static System.Drawing.Icon jpeg {
            get {
                object obj = ResourceManager.GetObject("jpeg", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        /// <summary>
        /// System.Drawing.Icon similar to (Icon)
        /// </summary>
        internal static System.Drawing.Icon notes16 {
            get {
                object obj = ResourceManager.GetObject("notes16", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        internal static string PocketWatchSite {
            get {
                return ResourceManager.GetString("PocketWatchSite", resourceCulture);
            }
        }
        /// <summary>
        /// System.Drawing.Icon similar to (Icon)
        /// </summary>
        internal static System.Drawing.Icon powerpoint16 {
            get {
                object obj = ResourceManager.GetObject("powerpoint16", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        internal static string PurchaseActivePrintHandango {
            get {
                return ResourceManager.GetString("PurchaseActivePrintHandango", resourceCulture);
            }
        }
        internal static string PurchaseActivePrintPayPal {
            get {
                return ResourceManager.GetString("PurchaseActivePrintPayPal", resourceCulture);
            }
        }
        /// <summary>
        /// System.Drawing.Icon similar to (Icon)
        /// </summary>
        internal static System.Drawing.Icon task16 {
            get {
                object obj = ResourceManager.GetObject("task16", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        /// <summary>
        /// System.Drawing.Icon similar to (Icon)
        /// </summary>
        internal static System.Drawing.Icon word16 {
            get {
                object obj = ResourceManager.GetObject("word16", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
    }
}
