using System;
using System.Windows.Forms;

namespace ActivePrintSystem.Helpers
{
    /// <summary>
    /// Forms match only on exact runtime type, so a subclass counts as a different form.
    /// </summary>
    class SingleFormLauncher
    {
        public static bool FormIsAlreadyOpen(Form f)
        {
            foreach (Form f2 in Application.OpenForms)
            {
                if (f2.GetType() == f.GetType())
                    return true;
            }
            return false;
        }

        public static void LaunchSingleForm(Form f)
        {
            try
            {
                // If a form of the same type is open it is activated and f is never shown. Any
                // exception during the search falls through to showing f.
                foreach (Form f2 in Application.OpenForms)
                {
                    if (f2.GetType() == f.GetType())
                    {
                        f2.Activate();
                        return;
                    }
                }
            }
            catch (Exception e)
            {
                e.ToString();
            }
            // Modal, so this call blocks until the form closes.
            f.ShowDialog();
        }

        public static void LaunchSingleForm(Form f, IWin32Window owner)
        {
            try
            {
                foreach (Form f2 in Application.OpenForms)
                {
                    if (f2.GetType() == f.GetType())
                    {
                        f2.Activate();
                        return;
                    }
                }
            }
            catch (Exception e)
            {
                e.ToString();
            }
            f.ShowDialog(owner);
        }
    }
}
