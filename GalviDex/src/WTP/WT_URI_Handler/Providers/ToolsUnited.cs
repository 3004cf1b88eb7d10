using System;
using System.IO;
using System.Net;

namespace GalviDex.WTP.WT_URI_Handler.Providers {
    internal class ToolsUnited : AbstractURIHandlerProvider {
        private String ContentDisposition;

        public override Boolean IsURIRecognized(String uri) {
            return base.IsURIRecognized(uri) && this.URI.IndexOf("https://", StringComparison.Ordinal) > 0;
        }

        public override String GetURL() {
            return this.URI.Substring(this.URI.IndexOf("https://", StringComparison.Ordinal));
        }

        public override Boolean IsResponseValid(WebHeaderCollection responseHeaders) {
            // The header is read before the base call stores the headers; a missing header leaves
            // null and rejects the response.
            this.ContentDisposition = responseHeaders["Content-Disposition"];
            return base.IsResponseValid(responseHeaders) && this.ContentDisposition != null;
        }
		
        public override String GetFileName() {
            // Takes the text after the first "=" and drops its extension, so "attachment;
            // filename=report.zip" gives "report".
            return Path.GetFileNameWithoutExtension(this.ContentDisposition.Substring(this.ContentDisposition.IndexOf("=", StringComparison.Ordinal) + 1));
        }

        public override String GetFileExt() {
            return "wttu";
        }

        public override String GetURIProviderInfo() {
            return GetType().Name + "(" + this.ContentDisposition + ")";
        }
    }
}
