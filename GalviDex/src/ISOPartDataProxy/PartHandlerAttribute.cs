using System;

namespace GalviDex.ISOPartDataProxy
{
    /// <summary>
    /// Names an ISO or MC type a plug-in class handles; PartDataFinder accepts the class for an item
    /// of that type. The number and the two switches are taken and not kept.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class PartHandlerAttribute : Attribute
    {
        public PartHandlerAttribute(string name, int number = 0, bool firstSwitch = false, bool secondSwitch = false)
        {
            Name = name;
        }

        public string Name { get; }
    }
}
