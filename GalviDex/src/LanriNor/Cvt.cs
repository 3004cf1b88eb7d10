using System;
using System.Globalization;

namespace LanriNor
{
    public static class Cvt
    {
        /// <summary>
        /// A value as T: nullable and enum types by their underlying type, the rest through
        /// Convert.
        /// </summary>
        public static T ConvertValue<T>(object value)
        {
            if (value is T typed)
                return typed;
            var type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            if (type.IsEnum)
                return (T)Enum.ToObject(type, value);
            return (T)Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }
    }
}
