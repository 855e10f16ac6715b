/*
 * Opens a modal viewer for whatever the clipboard holds and tells the caller whether one was
 * shown.
 */
using System;
using System.Windows.Forms;
using OpenNETCF.Windows.Forms;

namespace ActivePrint.Helpers
{
    internal class ClipboardViewer
    {
        /// <summary>
        /// Returns true only after a viewer dialog has closed. Text is checked first, so if the
        /// clipboard reports text but it is empty, the method returns false without looking for an
        /// image. An image needs both width and height above zero. Any exception yields false.
        /// </summary>
        public static bool LaunchClipboardView()
        {
            try
            {
                if (OpenNETCF.Windows.Forms.Clipboard.ContainsText())
                {
                    string viewAbleText = OpenNETCF.Windows.Forms.Clipboard.GetText();
                    if (viewAbleText.Length > 0)
                    {
                        Forms.ClipboardViewText viewer = new ActivePrint.Forms.ClipboardViewText(viewAbleText);
                        viewer.ShowDialog();
                        viewer.Dispose();
                        return true;
                    }
                    else
                        return false;
                }
                else if (OpenNETCF.Windows.Forms.Clipboard.ContainsImage())
                {
                    System.Drawing.Bitmap viewAbleImage = OpenNETCF.Windows.Forms.Clipboard.GetImage();
                    if (viewAbleImage.Size.Width > 0)
                    {
                        if (viewAbleImage.Size.Height > 0)
                        {
                            ActivePrint.Forms.ClipboardViewImage viewer = new ActivePrint.Forms.ClipboardViewImage(viewAbleImage);
                            viewer.ShowDialog();
                            viewer.Dispose();
                            return true;

                        }
                    }
                    return false;
                }
                else
                    return false;
            }
            catch (Exception ex)
            {
                ex.ToString();
                return false;
            }
        }

    }
}
