/*
 * Checks that HTMLPrinter.exe, run under mono, prints an HTML file to the default CUPS printer and
 * exits. The job count from lpstat is taken before and after each run. Success means exactly one
 * new job.
 */
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;

namespace HTMLPrinter.Tests
{
    public class HTMLPrinterTests
    {
        /// <summary>Completed (or all) CUPS jobs, one line each ("PDF-12 root 1024 ...").</summary>
        public static string[] CompletedJobs(string which = "completed")
        {
            // "-W completed" lists only finished jobs; "all" adds pending ones. Blank lines are
            // dropped, so the length is the job count.
            var lpstat = Process.Start(new ProcessStartInfo("lpstat", "-W " + which + " -o") { UseShellExecute = false, RedirectStandardOutput = true });
            string output = lpstat.StandardOutput.ReadToEnd();
            lpstat.WaitForExit();
            return output.Split(new[] { '\n' }, System.StringSplitOptions.RemoveEmptyEntries);
        }

        [Fact]
        public void PrintsAPageOnTheDefaultPrinterAndExits()
        {
            string page = Path.Combine(Path.GetTempPath(), "htmlprinter_test_page.html");
            File.WriteAllText(page, "<html><body><h1>Test page</h1><p>Printed by HTMLPrinter</p></body></html>");
            int before = CompletedJobs().Length;

            var printer = Process.Start(new ProcessStartInfo("mono", "HTMLPrinter.exe \"" + page + "\"") { UseShellExecute = false });
            Assert.True(printer.WaitForExit(60000));

            // Polls for up to 60 × 500 ms = 30 s until the new job completes.
            for (int i = 0; i < 60 && CompletedJobs().Length == before; i++)
                Thread.Sleep(500);
            Assert.Equal(before + 1, CompletedJobs().Length);
        }

        [Fact]
        public void PageWithFramesIsPrintedOnce()
        {
            string page = Path.Combine(Path.GetTempPath(), "htmlprinter_test_frames.html");
            // Two iframes must still yield one job. Counting "all" jobs counts it even before it
            // completes.
            File.WriteAllText(page, "<html><body><p>Framed</p><iframe src=\"htmlprinter_test_page.html\"></iframe><iframe src='other.html'></iframe></body></html>");
            int before = CompletedJobs("all").Length;

            var printer = Process.Start(new ProcessStartInfo("mono", "HTMLPrinter.exe \"" + page + "\"") { UseShellExecute = false });
            Assert.True(printer.WaitForExit(60000));

            Assert.Equal(before + 1, CompletedJobs("all").Length);
        }
    }
}
