using System;
using System.IO;
using System.Net;

namespace GalviDex.WTP.WT_URI_Handler.Providers {
    internal class WtttProvider : AbstractURIHandlerProvider {
        private const String URL_PROTOCOL = "wttt";

        public override bool IsURIRecognized(String uri) {
            return base.IsURIRecognized(uri) && this.URI.IndexOf("wttt://", StringComparison.Ordinal) == 0;
        }

        public override String GetURL() {
            return "https" + this.URI.Substring(this.URI.IndexOf(WtttProvider.URL_PROTOCOL, StringComparison.Ordinal) + WtttProvider.URL_PROTOCOL.Length);
        }

        public override Boolean IsResponseValid(WebHeaderCollection responseHeaders) {
            return base.IsResponseValid(responseHeaders) && Convert.ToInt32(this.ResponseHeaders["Content-Length"]) > 0;
        }

        public override String GetFileName() {
            // The extension is removed before decoding, so "/d/My%20File.x" gives "My%20File" and
            // then "My File".
            return WebUtility.UrlDecode(Path.GetFileNameWithoutExtension(new Uri(this.URI).PathAndQuery));
        }

        public override String GetFileExt() {
            return WtttProvider.URL_PROTOCOL;
        }

        public override String GetURIProviderInfo() {
            return GetType().Name + "(" + this.ResponseHeaders["Content-Type"] + ", Length=" + this.ResponseHeaders["Content-Length"] + ")";
        }
    }
}
