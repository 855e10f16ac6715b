/*
 * Shows the clipboard's contents in a modal viewer, text first and otherwise an image. It returns
 * true only when a viewer was actually shown. Empty text, a zero-width or zero-height image, a
 * clipboard with neither kind of content, and any exception all give false.
 */
namespace ActivePrint_SP.Helpers
{
    using System;
    using System.Drawing;
    using ActivePrint_SP.Forms;
    using OpenNETCF.Windows.Forms;

    internal class ClipboardViewer
    {
        public static bool LaunchClipboardView()
        {
            try
            {
                if (Clipboard.ContainsText())
                {
                    string text = Clipboard.GetText();
                    // Empty text is treated as nothing to show, so no viewer opens.
                    if (text.Length > 0)
                    {
                        ClipboardViewText cvt = new ClipboardViewText(text);
                        cvt.ShowDialog();
                        // The viewer is disposed as soon as its modal dialog closes.
                        cvt.Dispose();
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else if (Clipboard.ContainsImage())
                {
                    Bitmap bmp = Clipboard.GetImage();
                    if (bmp.Size.Width > 0)
                    {
                        if (bmp.Size.Height > 0)
                        {
                            ClipboardViewImage cvi = new ClipboardViewImage(bmp);
                            cvi.ShowDialog();
                            cvi.Dispose();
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
                // The exception is discarded; callers see only the false result.
                ex.ToString();
                return false;
            }
        }
    }
}
