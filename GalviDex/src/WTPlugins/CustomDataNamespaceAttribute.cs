using System;

namespace GalviDex.WTPlugins
{
    /// <summary>
    /// Attribut, das zur Laufzeit abgefragt werden kann. Wird von Klassen benutzt.
    /// Gibt den Namespace an, über den auf diese Klasse per Com zugegriffen werden
    /// kann.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    public class CustomDataNamespaceAttribute : System.Attribute
    {
        /// <summary>
        /// The namespace string is stored as given, without any check.
        /// </summary>
        public CustomDataNamespaceAttribute(string customDataNamespace)
        {
            CustomDataNamespace = customDataNamespace;
        }

        public string CustomDataNamespace { get; set; }
    }
}
