// Stand-in for the page renderer of 001_HTMLPrinter: Mono's WebBrowser has no engine here (no
// event fires and its Print() throws NotImplementedException). Only the members Program.cs uses.
// Navigate loads the address (file or http), DocumentCompleted is raised on the message loop (for
// each frame or iframe the page names, then, as a browser does, for the page itself) and Print
// hands the loaded document to the default CUPS printer through `lp`: a picture as it is, a page
// as its text.
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace HTMLPrinter
{
    class WebBrowser : IDisposable
    {
        private readonly Timer _loadTimer = new Timer { Interval = 1 };
        private Uri _url;
        private byte[] _document;

        public event WebBrowserDocumentCompletedEventHandler DocumentCompleted;

        public WebBrowser()
        {
            _loadTimer.Tick += LoadDocument;
        }

        public Uri Url
        {
            get { return _url; }
        }

        public void Navigate(Uri url)
        {
            _url = url;
            _loadTimer.Start();
        }

        private void LoadDocument(object sender, EventArgs e)
        {
            _loadTimer.Stop();
            try
            {
                using (var client = new WebClient())
                    _document = client.DownloadData(_url);
            }
            catch (Exception ex)
            {
                // As a browser does, the error page becomes the document.
                _document = Encoding.UTF8.GetBytes(_url + ": " + ex.Message);
            }
            foreach (Match frame in Regex.Matches(Encoding.UTF8.GetString(_document), @"<i?frame\s[^>]*src=[""']?([^""'\s>]+)", RegexOptions.IgnoreCase))
                DocumentCompleted?.Invoke(this, new WebBrowserDocumentCompletedEventArgs(new Uri(_url, frame.Groups[1].Value)));
            DocumentCompleted?.Invoke(this, new WebBrowserDocumentCompletedEventArgs(_url));
        }

        public void Print()
        {
            string file = Path.GetTempFileName();
            File.WriteAllBytes(file, IsPicture() ? _document : Encoding.UTF8.GetBytes(PageText()));
            using (var lp = Process.Start(new ProcessStartInfo("lp", "-t \"" + Path.GetFileName(_url.LocalPath) + "\" -- \"" + file + "\"") { UseShellExecute = false }))
                lp.WaitForExit();
            File.Delete(file);
        }

        private bool IsPicture()
        {
            try
            {
                using (Image.FromStream(new MemoryStream(_document)))
                    return true;
            }
            catch (ArgumentException)
            {
                return false;
            }
        }

        private string PageText()
        {
            string html = Encoding.UTF8.GetString(_document);
            html = Regex.Replace(html, @"<(script|style)[^>]*>.*?</\1>", "", RegexOptions.Singleline | RegexOptions.IgnoreCase);
            html = Regex.Replace(html, @"<(br|/p|/div|/tr|/h\d|/li|/title)[^>]*>", "\n", RegexOptions.IgnoreCase);
            html = WebUtility.HtmlDecode(Regex.Replace(html, "<[^>]*>", ""));
            return Regex.Replace(html, @"[ \t]*\n\s*\n\s*", "\n\n").Trim() + "\n";
        }

        public void Dispose()
        {
            _loadTimer.Dispose();
        }
    }
}
