using System;
using System.IO;
using System.Net;

namespace GalviDex.WTP.WT_URI_Handler.Providers {
    internal class WthmProvider : AbstractURIHandlerProvider {
        private const String URL_PROTOCOL = "wthm";

        public override Boolean IsURIRecognized(String uri) {
            return base.IsURIRecognized(uri) && this.URI.IndexOf("wthm://", StringComparison.Ordinal) == 0;
        }

        public override String GetURL() {
            return "http" + this.URI.Substring(this.URI.IndexOf(WthmProvider.URL_PROTOCOL, StringComparison.Ordinal) + WthmProvider.URL_PROTOCOL.Length);
        }

        public override Boolean IsResponseValid(WebHeaderCollection responseHeaders) {
            // The base call runs first and stores the headers that the next checks read; a missing
            // Content-Length converts to 0 and fails the check.
            return base.IsResponseValid(responseHeaders)
                && Convert.ToInt32(this.ResponseHeaders["Content-Length"]) > 0
                && "application/zip".Equals(this.ResponseHeaders["Content-Type"], StringComparison.Ordinal);
        }

        public override String GetFileName() {
            // Parsed from the original URI, not the URL: "/a/pack.zip" gives "pack".
            return Path.GetFileNameWithoutExtension(new Uri(this.URI).PathAndQuery);
        }

        public override String GetFileExt() {
            return URL_PROTOCOL;
        }

        public override string GetURIProviderInfo() {
            return GetType().Name + "(" + this.ResponseHeaders["Content-Type"] + ", Length=" + this.ResponseHeaders["Content-Length"] + ")";
        }
    }
}
