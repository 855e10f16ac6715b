/*
 * Keeps a single instance of each form type on screen: the launch methods search the open forms
 * for one of the same runtime type and activate it, else show the given form modally.
 */
using System;
using System.Windows.Forms;

namespace ActivePrintSystem.Helpers
{
    class SingleFormLauncher
    {
        /// <summary>
        /// Matches on the exact runtime type, so a subclass instance does not count as the same
        /// form.
        /// </summary>
        public static bool FormIsAlreadyOpen(Form form)
        {
            foreach (Form openForm in Application.OpenForms)
            {
                if (openForm.GetType() == form.GetType())
                    return true;
            }
            return false;
        }

        public static void LaunchSingleForm(Form form)
        {
            try
            {
                // If a form of the same type is open it is activated and form is never shown. Any
                // exception during the search falls through to showing form.
                foreach (Form openForm in Application.OpenForms)
                {
                    if (openForm.GetType() == form.GetType())
                    {
                        openForm.Activate();
                        return;
                    }
                }
            }
            catch (Exception e)
            {
                e.ToString();
            }
            // ShowDialog blocks the caller until the form is closed.
            form.ShowDialog();
        }

        public static void LaunchSingleForm(Form form, IWin32Window owner)
        {
            try
            {
                foreach (Form openForm in Application.OpenForms)
                {
                    if (openForm.GetType() == form.GetType())
                    {
                        openForm.Activate();
                        return;
                    }
                }
            }
            catch (Exception e)
            {
                e.ToString();
            }
            // Same as the single-argument overload, except the form is shown modally over owner.
            form.ShowDialog(owner);
        }
    }
}
