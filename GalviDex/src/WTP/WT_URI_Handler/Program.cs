/*
 * Handles a custom URI passed as the first command-line argument by downloading the file it points
 * to and opening it with its associated application, while a progress window shows each step. Main
 * attaches to the window's Ready event and then shows it modally. Once the window is on screen,
 * RunAsync runs on a pool thread. It picks a provider for the URI, converts the URI to a download
 * URL and opens it, retrying for up to 20 seconds. It then checks the response headers, writes the
 * body to the temp data folder and launches it. The window closes itself on success and stays open
 * with an error status on failure.
 */
using System;
using System.IO;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using GalviDex.Base;
using GalviDex.WTP.WT_URI_Handler;
using GalviDex.WTP.WT_URI_Handler.Providers;

namespace GalviDex.WTP.WT_URI_Handler {
	internal class Program {
		private const String OUT_FILE_EXT		= ".wttt";
		private const Int32 AUTOCLOSE_TIME		= 10*1000;
		private const Int32 STEPS				= 5;

		private const Int32 TIMEOUT = 20 * 1000;
		private const Int32 DELAY_BETWEEN_RETRIES = 1 * 1000;

		// Own logger
		private static readonly Logger log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		// Reporter
		private static readonly SimpleActionProgressReporterForm Reporter = new SimpleActionProgressReporterForm();
		/// <summary>
		/// Set only after a file is fully written; it ends the retry loop and decides whether the
		/// launch step runs.
		/// </summary>
		private static volatile bool DLSuccess = false;

		private static void Main(String[] args) {
			var	arg		= (args.Length < 1) ? null : args[0];
			// Init blocks in ShowDialog, so the work has to start from Ready on another thread;
			// the lambda captures arg before the dialog opens.
			Reporter.Ready += (_, __) => Task.Factory.StartNew(() => RunAsync(arg));
			Reporter.Init(STEPS);
		}

		private static void RunAsync(String cmdLineArg) {
			try {
				ReportAction("Started with command line argument: " + cmdLineArg, "Starting...");
				// Find out if the passed cmdLineArg suits this app (it will be passed by Windows anyway)
				if(cmdLineArg == null) throw new ArgumentException("Not enough arguments, an empty string provided");
				IURIHandlerProvider uriHandlerProvider;
				try {
					// The factory's First throws InvalidOperationException when no provider
					// recognizes the URI; it is rethrown here with the URI in the message.
					uriHandlerProvider = URIHandlerProviderFactory.GetURIHandlerProvider(cmdLineArg);
				} catch(InvalidOperationException) {
					throw new InvalidOperationException("No URI handler provider is found for the passed URI: '" + cmdLineArg + "'");
				}

				// The provider keeps the URI it recognized, so the same instance must be used for
				// GetURL, IsResponseValid and the file name calls below.
				var	url		= uriHandlerProvider.GetURL();

				// Init WebClient
				ReportAction("Initializing web client...", "Connecting...");
				ReportSuccess();
				using(var client = new WebClient()) {
					String outputFilePath = "NOT_DEFINED";
					bool timeoutReached = false;

					int retry = 0;
					String retryText = "";

					// One-shot timer with period 0: after 20 s it flips timeoutReached, which is
					// only checked between attempts, so an attempt already running is not cut
					// short.
					Timer timer = new Timer(state => timeoutReached = true, null, TIMEOUT, 0);
					
					do
					{
						try
						{
							ReportAction("Opening URL" + retryText + ": " + url + "...", "Connecting" + retryText + "...");
							using (Stream stream = client.OpenRead(url))
							{
								ReportSuccess();
								ReportAction("Receiving a response from remote server");
								ReportSuccess();
								ReportAction("Parsing response:");
								log.Debug($"\n{client.ResponseHeaders}");
								// A false result throws into the catch below and causes another
								// attempt, the same way a failed connection does.
								if (!uriHandlerProvider.IsResponseValid(client.ResponseHeaders))
								{
									throw new InvalidOperationException("ERROR! Invalid response is returned");
								}

								// Must come after IsResponseValid, since providers take the name
								// from the stored URI or headers; for example, a name of pack and
								// an extension of wthm give pack.wthm.
								var fileName = uriHandlerProvider.GetFileName() + "." + uriHandlerProvider.GetFileExt();
								var dirName = WTDataPaths.Temp;
								ReportSuccess();
								ReportAction("Parsed: file name='" + fileName + "', target dir: '" + dirName + "', URI provider info: " + uriHandlerProvider.GetURIProviderInfo(), "Downloading...");
								ReportSuccess();

								// Copy the content of the stream to a file
								outputFilePath = Path.Combine(dirName, fileName);
								ReportAction("Writing to file: '" + outputFilePath + "'...");
								using (FileStream fileStream = File.Create(outputFilePath))
								{
									stream?.CopyTo(fileStream);
									fileStream.Close();
									ReportSuccess();
								}

								DLSuccess = true;
							}
						}
						catch (InvalidOperationException e)
						{
							ReportFail(e);
							retryText = ", retrying (" + (++retry) + ")";
							Thread.Sleep(DELAY_BETWEEN_RETRIES);
						}
					} while (!DLSuccess && !timeoutReached);
					timer.Dispose();

					// Reached when the timer expired before any attempt succeeded.
					if (!DLSuccess)
					{
						throw new InvalidOperationException("ERROR! Zero length content is returned - no content disposition provided, nothing to import!");
					}
				
					// Start an associated application
					ReportAction("Launching associated application for: '" + outputFilePath + "'...", "Importing...");
					AppLauncher.Launch(outputFilePath);
					ReportSuccess();
				} // using WebClient
				ReportAction("");
				ReportAction("Finished succesfully.", "Finished: OK");
				ReportAction("");
				// Closing the window ends ShowDialog in Main, which lets the process exit.
				Reporter.TearDown();
			} catch(Exception e) {
				// Passing false marks the failure as final: the caption shows the error prompt and
				// the progress animation stops, and the window stays open until the user presses
				// OK.
				ReportFail(e, false);
				WTDebug.Exception2Console(e);
			}
		}

		/// <summary>
		/// Every message goes to the log and the window; only calls with a status also change the
		/// caption and advance the progress step.
		/// </summary>
		private static void ReportAction(string msg, string status = null) {
			log.Info(msg);
			Reporter.ReportAction(msg);
			if(status != null) {
				Reporter.SetStatus(status);
				Reporter.PerformProgressStep();
			}
		}

		private static void ReportSuccess() {
			var msg = "   ...OK";
			log.Info(msg);
			Reporter.ReportActionSuccess(msg);
		}

		/// <summary>
		/// Local failures are retried attempts and only add a log line; a final failure also
		/// changes the caption and stops the progress bar.
		/// </summary>
		private static void ReportFail(Exception e, bool isLocalFail = true) {
			var msg = "   ...FAILED";
			log.Info(msg, e);
			Reporter.ReportActionFail(msg, e);
			if (isLocalFail) {
				return;
			}
			Reporter.SetStatus("ERROR! Press INFO button for detailed info, press OK to quit");
			Reporter.StopProgress();
		}
	}
}
