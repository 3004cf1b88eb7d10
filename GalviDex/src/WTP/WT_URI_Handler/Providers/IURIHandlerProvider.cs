/*
 * Handles one kind of URI: recognizes it, gives the download URL and file name, and checks
 * response headers.
 */
using System.Net;

namespace GalviDex.WTP.WT_URI_Handler.Providers {
    internal interface IURIHandlerProvider {
        bool IsURIRecognized(string uri);
        string GetURL();
        bool IsResponseValid(WebHeaderCollection responseHeaders);
        string GetFileName();
        string GetFileExt();
        string GetURIProviderInfo();
    }
}
