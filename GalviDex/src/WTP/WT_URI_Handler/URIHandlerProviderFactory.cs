/*
 * Picks the URI handler provider by reflection over this assembly. Each concrete class that
 * implements IURIHandlerProvider is instantiated in turn, and the first one whose IsURIRecognized
 * accepts the URI is returned. That instance already holds the URI. If none match, First throws
 * InvalidOperationException.
 */
using System;
using System.Linq;
using System.Reflection;
using GalviDex.WTP.WT_URI_Handler.Providers;

namespace GalviDex.WTP.WT_URI_Handler {
    internal static class URIHandlerProviderFactory {
        internal static IURIHandlerProvider GetURIHandlerProvider(string uri) {
            // LINQ is lazy, so instances are created only until the first match, and each call
            // builds fresh instances.
            return Assembly.GetExecutingAssembly()
                .GetTypes()
                .Where(type => typeof(IURIHandlerProvider).IsAssignableFrom(type) && type.IsClass && !type.IsAbstract)
                .Select(t => (IURIHandlerProvider)Activator.CreateInstance(t))
                .First(instance => instance.IsURIRecognized(uri));
        }
    }
}
