using System;

namespace ISOPartDataProvider
{
    /// <summary>
    /// Names an ISO or MC type a class handles, with a number and two switches for that name. What
    /// the number and the switches mean is the program's; they are read back through reflection.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    internal sealed class PartHandlerAttribute : Attribute
    {
        public PartHandlerAttribute(string name, int number = 0, bool firstSwitch = false, bool secondSwitch = false)
        {
        }
    }
}
