/*
 * Base for URI handler providers. It keeps the URI and response headers that the factory and
 * Program pass in, for use by the overridden URL, file name and info methods. Subclasses call the
 * base methods first in their && chains, so these fields are set before they are read.
 */
using System.Net;

namespace GalviDex.WTP.WT_URI_Handler.Providers {
    internal abstract class AbstractURIHandlerProvider : IURIHandlerProvider {
        protected string URI;
        protected WebHeaderCollection ResponseHeaders;

        public virtual bool IsURIRecognized(string uri) {
            // Storing the URI here is a side effect that every later call relies on; the base
            // accepts any URI.
            this.URI = uri;
            return true;
        }

        public abstract string GetURL();

        public virtual bool IsResponseValid(WebHeaderCollection responseHeaders) {
            this.ResponseHeaders = responseHeaders;
            return true;
        }

        public abstract string GetFileName();
        public abstract string GetFileExt();
        public abstract string GetURIProviderInfo();
    }
}
