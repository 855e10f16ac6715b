using System;
using System.IO;
using System.Windows.Forms;

namespace ActivePrintSystem.Helpers
{
    /// <summary>
    /// Lets one copy run per user. The first copy holds a lock on a file in the user's data
    /// folder for the life of the process; a region lock holds across processes, also under Mono.
    /// </summary>
    internal class SingleApplication
    {
        private static FileStream _lock;

        /// <summary>
        /// False when another copy already holds the lock.
        /// </summary>
        public static bool Run()
        {
            try
            {
                if (_lock == null)
                {
                    FileStream fs = new FileStream(Path.Combine(Application.UserAppDataPath, "ActivePrintSystem.lock"),
                        FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
                    fs.Lock(0, 1);
                    _lock = fs;
                }
                return true;
            }
            catch (IOException ex)
            {
                ex.ToString();
                return false;
            }
        }
    }
}
