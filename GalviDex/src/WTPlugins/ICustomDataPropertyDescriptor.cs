/*
 * Describes a custom data property by its namespace, name, type and default value.
 */
using System;

namespace GalviDex.WTPlugins
{
    public interface ICustomDataPropertyDescriptor
    {
        string Namespace { get; }
        string Name { get; }
        Type PropertyType { get; }
        object DefaultValue { get; }
    }
}
