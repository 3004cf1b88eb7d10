using System;

namespace GalviDex.WTPlugins
{
    /// <summary>
    /// Simple class that allows to define new properties for a type that implements ICustomDataExtension.
    /// <br>Such properties will be added to the output of members Descriptor and DescriptorInternal.</br>
    /// </summary>
    public struct CustomDataPropertyDescriptor : ICustomDataPropertyDescriptor
    {
        /// <summary>
        /// Simple CustomDataPropertyDescriptor constructor.
        /// </summary>
        /// <param name="ns">Namespace of the new property, separated by a '.'.</param>
        /// <param name="name">Name of the new property.</param>
        /// <param name="propertyType">System.Type of the new property.</param>
        /// <param name="defaultValue">Default value of the new property.</param>
        public CustomDataPropertyDescriptor(string ns, string name, Type propertyType, object defaultValue)
        {
            // As a struct, default(CustomDataPropertyDescriptor) leaves all four properties null.
            Namespace = ns;
            Name = name;
            PropertyType = propertyType;
            DefaultValue = defaultValue;
        }

        public string Namespace { get; }

        public string Name { get; }

        public Type PropertyType { get; }

        public object DefaultValue { get; }
    }
}
