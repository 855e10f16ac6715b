/*
 * Compile-time constants that the platform invoke declarations use for native library names and
 * string marshaling.
 */
namespace ActivePrintSystem.ActivePrintCore
{
    class ActivePrintCoreInfo
    {
        public const System.Runtime.InteropServices.CharSet SelectedCharSet = System.Runtime.InteropServices.CharSet.Unicode;
        public const string apnativelib = "ap5corelib.dll";
        public const string replfiltlib = "replfiltlib.dll";
    }
}
