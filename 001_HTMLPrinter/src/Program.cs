using System;
using System.Threading;
using System.Windows.Forms;

namespace HTMLPrinter
{
    class Program :IDisposable
    {
        private WebBrowser _browser;

        /// <summary>
        /// WebBrowser is an ActiveX control and needs a single-threaded apartment.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            if (args.Length>0)
            {
                using (var program=new Program(args[0]))
                {
                    // A message loop with no form keeps the browser navigating and raising events
                    // until Application.Exit is called.
                    Application.Run();       
                }
            }
            
        }

        public Program(string url)
        {
            _browser = new WebBrowser();
            _browser.DocumentCompleted += _browser_DocumentCompleted;
            // A relative or malformed argument makes the Uri constructor throw before the message
            // loop starts.
            _browser.Navigate(new Uri(url));
        }

        private void _browser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            // DocumentCompleted fires for each frame of a page as well; only the page itself,
            // completed last, is printed and starts the exit timer.
            if (e.Url != _browser.Url)
                return;
            _browser.Print();
            //kill the process after 15 seconds
            Thread timerThread = new Thread(WaitToExit);
            timerThread.SetApartmentState(ApartmentState.STA);
            timerThread.Start();
        }

        public void Dispose()
        {
            if (_browser != null)
            {
                _browser.Dispose();
            }
        }

        private void WaitToExit()
        {
            Thread.Sleep(15000);
            Application.Exit();
        }
    }

    
}
