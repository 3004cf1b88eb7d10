/*
 * Tests the link handler: one test runs the real program under mono against a local HTTP server
 * and a fake xdg-open, and checks that the download lands in WTDataPaths.Temp and that its path is
 * handed to the opener. The other tests check how the factory picks a provider by scheme, how each
 * provider maps a link to a URL, validates response headers and names the file, and what the
 * console reporter prints.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using GalviDex.Base;
using GalviDex.WTP.WT_URI_Handler;
using GalviDex.WTP.WT_URI_Handler.Providers;
using Xunit;

namespace GalviDex.Tests
{
    public class UriHandlerTests
    {
        [Fact]
        public void HandlerDownloadsTheLinkedFileIntoTempOpensItAndCloses()
        {
            // A fresh GUID in the name keeps files from earlier runs from satisfying the final
            // asserts.
            var name = "tools" + Guid.NewGuid().ToString("N");
            var port = new Random().Next(20000, 40000);
            var body = Encoding.ASCII.GetBytes("zip content");
            var bin = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
            var record = Path.Combine(bin, "opened.txt");
            // The fake xdg-open appends its first argument to opened.txt instead of launching
            // anything, which lets the test see which file the handler tried to open.
            File.WriteAllText(Path.Combine(bin, "xdg-open"), "#!/bin/sh\necho \"$1\" >> '" + record + "'\n");
            // Without the execute bit the shell could not run the script through PATH.
            Process.Start("chmod", "+x " + Path.Combine(bin, "xdg-open")).WaitForExit();

            using (var listener = new HttpListener())
            {
                listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
                listener.Start();
                // Serves exactly one request: GetContext blocks until the handler connects, then
                // the body is sent as a zip with a matching length.
                Task.Run(() =>
                {
                    var ctx = listener.GetContext();
                    ctx.Response.ContentType = "application/zip";
                    ctx.Response.ContentLength64 = body.Length;
                    ctx.Response.OutputStream.Write(body, 0, body.Length);
                    ctx.Response.Close();
                });

                // CodeBase is a file URI, and LocalPath turns it into a path that mono accepts.
                // UseShellExecute must be false for the environment changes and the stderr
                // redirect to take effect.
                var info = new ProcessStartInfo("mono", "\"" + new Uri(typeof(Program).Assembly.CodeBase).LocalPath + "\" wthm://127.0.0.1:" + port + "/" + name + ".zip") { UseShellExecute = false, RedirectStandardError = true };
                // Putting bin first, with the Unix ':' separator, makes the fake xdg-open shadow
                // any real one.
                info.EnvironmentVariables["PATH"] = bin + ":" + Environment.GetEnvironmentVariable("PATH");
                using (var process = Process.Start(info))
                {
                    Assert.True(process.WaitForExit(60000), "the handler did not close");
                    // Stderr becomes the failure message, so a non-zero exit shows why.
                    Assert.True(process.ExitCode == 0, process.StandardError.ReadToEnd());
                }
            }

            // The link ends in .zip, but the saved file carries the .wthm extension.
            var expected = Path.Combine(WTDataPaths.Temp, name + ".wthm");
            Assert.Equal(body, File.ReadAllBytes(expected));
            // Trim removes the newline that echo adds.
            Assert.Equal(expected, File.ReadAllText(record).Trim());
        }

        [Fact]
        public void EachProviderRecognisesItsOwnLinks()
        {
            Assert.IsType<WthmProvider>(URIHandlerProviderFactory.GetURIHandlerProvider("wthm://host/a.zip"));
            Assert.IsType<WtttProvider>(URIHandlerProviderFactory.GetURIHandlerProvider("wttt://host/a.zip"));
            Assert.IsType<ToolsUnited>(URIHandlerProviderFactory.GetURIHandlerProvider("tu:https://host/a"));
            // An unrecognised scheme throws instead of returning null.
            Assert.Throws<InvalidOperationException>(() => URIHandlerProviderFactory.GetURIHandlerProvider("ftp://host/a.zip"));
        }

        [Fact]
        public void ProvidersMapTheirLinkToTheDownloadUrl()
        {
            // The asserts show that wthm maps to http and wttt maps to https, while ToolsUnited
            // takes everything after "open=" as the URL.
            Assert.Equal("http://host/dir/a.zip", Recognized(new WthmProvider(), "wthm://host/dir/a.zip").GetURL());
            Assert.Equal("https://host/dir/a.zip", Recognized(new WtttProvider(), "wttt://host/dir/a.zip").GetURL());
            Assert.Equal("https://host/get?id=7", Recognized(new ToolsUnited(), "wttu:open=https://host/get?id=7").GetURL());
        }

        [Fact]
        public void ResponsesAreCheckedForLengthTypeAndDisposition()
        {
            var zip = Headers("Content-Type", "application/zip", "Content-Length", "10");
            var text = Headers("Content-Type", "text/html", "Content-Length", "10");
            var empty = Headers("Content-Type", "application/zip", "Content-Length", "0");

            // Wthm accepts only a zip content type with a non-zero length. Wttt also accepts
            // text/html but still rejects an empty body. ToolsUnited ignores the content type and
            // requires an attachment Content-Disposition.
            Assert.True(Recognized(new WthmProvider(), "wthm://h/a.zip").IsResponseValid(zip));
            Assert.False(Recognized(new WthmProvider(), "wthm://h/a.zip").IsResponseValid(text));
            Assert.False(Recognized(new WthmProvider(), "wthm://h/a.zip").IsResponseValid(empty));
            Assert.True(Recognized(new WtttProvider(), "wttt://h/a.zip").IsResponseValid(text));
            Assert.False(Recognized(new WtttProvider(), "wttt://h/a.zip").IsResponseValid(empty));
            Assert.False(Recognized(new ToolsUnited(), "x:https://h/a").IsResponseValid(zip));
            Assert.True(Recognized(new ToolsUnited(), "x:https://h/a").IsResponseValid(Headers("Content-Disposition", "attachment; filename=mill.zip")));
        }

        [Fact]
        public void FileNamesComeFromTheLinkOrTheDisposition()
        {
            var wthm = Recognized(new WthmProvider(), "wthm://h/dir/end%20mill.zip");
            // Wthm keeps percent escapes in the name, while wttt decodes them to a space.
            Assert.Equal("end%20mill.wthm", wthm.GetFileName() + "." + wthm.GetFileExt());

            var wttt = Recognized(new WtttProvider(), "wttt://h/dir/end%20mill.zip");
            Assert.Equal("end mill.wttt", wttt.GetFileName() + "." + wttt.GetFileExt());

            var tu = Recognized(new ToolsUnited(), "x:https://h/get?id=7");
            // IsResponseValid must run before GetFileName here, because the ToolsUnited name comes
            // from the disposition header it reads.
            tu.IsResponseValid(Headers("Content-Disposition", "attachment; filename=drill.zip"));
            Assert.Equal("drill.wttu", tu.GetFileName() + "." + tu.GetFileExt());
        }

        [Fact]
        public void ConsoleReporterWritesEachStepAndTheErrorChain()
        {
            var reporter = new ConsoleActionProgressReporter();
            var ready = false;
            reporter.Ready += (_, __) => ready = true;
            var output = new StringWriter();
            var stdout = Console.Out;
            // Console.Out is captured, and the finally block restores it so that a failing assert
            // cannot leave later output in the StringWriter.
            Console.SetOut(output);
            try
            {
                reporter.Init();
                reporter.ReportAction("Opening");
                reporter.ReportActionSuccess("   ...OK");
                reporter.ReportActionFail("   ...FAILED", new InvalidOperationException("outer", new IOException("inner")));
                reporter.TearDown();
            }
            finally
            {
                Console.SetOut(stdout);
            }
            Assert.True(ready);
            var lines = output.ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            // A failure prints its message plus ": " and the outer exception message, then each
            // inner message on its own line. Empty entries are dropped by the split.
            Assert.Equal(new[] { "Opening", "   ...OK", "   ...FAILED: outer", "inner" }, lines);
        }

        /// <summary>
        /// Asserts recognition and returns the same instance, so calls can be chained on it.
        /// </summary>
        private static IURIHandlerProvider Recognized(IURIHandlerProvider provider, string uri)
        {
            Assert.True(provider.IsURIRecognized(uri));
            return provider;
        }

        /// <summary>
        /// Reads the arguments as name/value pairs. An odd count fails on the last pairs[i + 1],
        /// and setting the same name twice through the indexer keeps the later value.
        /// </summary>
        private static WebHeaderCollection Headers(params string[] pairs)
        {
            var headers = new WebHeaderCollection();
            for (int i = 0; i < pairs.Length; i += 2)
                headers[pairs[i]] = pairs[i + 1];
            return headers;
        }
    }
}
