namespace OpenNETCF.Desktop.Communication
{
    /// <summary>
    /// Well known root keys
    /// </summary>
    internal sealed class CERegistry
    {
        /// <summary>
        /// Competing schema  HKEY_LOCAL_MACHINE = (HKEY)(INT_PTR)((LONG)0x80000002l)
        /// </summary>
        public static readonly CERegistryKey LocalMachine =
            new CERegistryKey(0x80000002, "\\HKEY_LOCAL_MACHINE", true, true);
        /// <summary>
        /// Competing schema  HKEY_CURRENT_USER = (HKEY)(ULONG_PTR)((LONG)0x80000001l)
        /// </summary>
        public static readonly CERegistryKey CurrentUser =
            new CERegistryKey(0x80000001, "\\HKEY_CURRENT_USER", true, true);
        /// <summary>
        /// Competing schema  HKEY_CLASSES_ROOT = (HKEY)(INT_PTR)((LONG)0x80000000l)
        /// </summary>
        public static readonly CERegistryKey ClassesRoot =
            new CERegistryKey(0x80000000, "\\HKEY_CLASSES_ROOT", true, true);
        /// <summary>
        /// Competing schema was HKEY_USERS                = (HKEY)(ULONG_PTR)((LONG)0x80000003l)
        /// </summary>
        public static readonly CERegistryKey Users =
            new CERegistryKey(0x80000003, "\\HKEY_USERS", true, true);
    }
}
