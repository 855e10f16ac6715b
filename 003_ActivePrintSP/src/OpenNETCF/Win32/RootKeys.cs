namespace OpenNETCF.Win32
{
        /// <summary>
        /// enum to define the registry root keys 
        /// </summary>
        internal enum RootKeys : uint
        {
            /// <summary>
            /// Equivalent to HKEY_CLASSES_ROOT
            /// </summary>
            ClassesRoot = 0x80000000,
                        
            /// <summary>
            /// Equivalent to HKEY_CURRENT_USER
            /// </summary>
            CurrentUser = 0x80000001,

            /// <summary>
            /// Equivalent to HKEY_LOCAL_MACHINE
            /// </summary>
            LocalMachine = 0x80000002,
                        
            /// <summary>
            /// Equivalent to HKEY_USERS
            /// </summary>
            Users = 0x80000003
        };
}
