using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ActivePrintSystem.Internals;

namespace ActivePrintSystem.Helpers
{
    /// <summary>
    /// Hidden window of the running copy. Its handle is kept in Settings.StoredHandle while it
    /// lives, so another process (the uninstaller) can find it and ask it to close.
    /// </summary>
    internal class NativeWindowClass : NativeWindow
    {
        private const int WM_CLOSE = 0x0010;

        [DllImport("user32.dll", EntryPoint = "PostMessageW")]
        private static extern bool PostMessage(IntPtr hwnd, int msg, IntPtr wparam, IntPtr lparam);

        #region Handle

        public override void CreateHandle(CreateParams cp)
        {
            // Mono's window system cannot create a window without a caption.
            if (cp.Caption == null)
                cp.Caption = "ActivePrint System";
            base.CreateHandle(cp);
        }

        protected override void OnHandleChange()
        {
            try
            {
                // Zero after ReleaseHandle, which removes the stored value.
                Settings.Default.StoredHandle = this.Handle;
            }
            catch (Exception ex)
            {
                LoggingClass.ShowError(ex);
            }
            base.OnHandleChange();
        }

        protected override void WndProc(ref Message m)
        {
            // A close request from another copy ends this copy's message loop.
            if (m.Msg == WM_CLOSE)
            {
                Application.Exit();
                return;
            }
            base.WndProc(ref m);
        }

        #endregion

        /// <summary>
        /// Posts a close request to the copy whose handle is stored; nothing is stored when no
        /// copy runs.
        /// </summary>
        public static void CloseOthers()
        {
            try
            {
                IntPtr handle = Settings.Default.StoredHandle;
                if (handle != IntPtr.Zero)
                    PostMessage(handle, WM_CLOSE, IntPtr.Zero, IntPtr.Zero);
            }
            catch (Exception ex)
            {
                LoggingClass.ShowError(ex);
            }
        }
    }
}
