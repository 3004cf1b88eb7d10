/*
 * Answers an item's property and attribute queries from the two dictionaries the constructor
 * takes. It holds them as given, so later changes to them show through. Every typed read goes
 * through GetProperty<T>, which turns missing or empty text into a default value and parses
 * numbers with the invariant culture.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace GalviDex.ISOPartDataProxy
{
    /// <summary>
    /// A tool item from its class info, properties and attributes.
    /// </summary>
    public class ToolItem : IToolItem
    {
        private readonly IDictionary<string, string> properties;
        private readonly IDictionary<string, string> attributes;

        public ToolItem(ToolClassInfo classInfo, IDictionary<string, string> properties, IDictionary<string, string> attributes)
        {
            ClassInfo = classInfo;
            this.properties = properties;
            this.attributes = attributes;
        }

        public ToolClassInfo ClassInfo { get; }

        public string GetProperty(string name)
        {
            return GetProperty(name, false);
        }

        public string GetProperty(string name, bool throwIfMissing)
        {
            if (properties.TryGetValue(name, out var value))
                return value;
            if (throwIfMissing)
                throw new KeyNotFoundException("The tool item has no property '" + name + "'");
            return null;
        }

        public T GetProperty<T>(string name, bool throwIfMissing)
        {
            var value = GetProperty(name, throwIfMissing);
            // A missing or empty property gives null for string and the type's default otherwise,
            // such as 0 for int or false for bool.
            if (string.IsNullOrEmpty(value))
                return typeof(T) == typeof(string) ? (T)(object)value : default(T);
            // An integer is read from its decimal text, as a diameter such as "6.5" is written.
            var code = Type.GetTypeCode(typeof(T));
            // Convert.ChangeType rounds a double to the nearest integer, with ties to even, so
            // "6.5" gives 6 and "7.5" gives 8; text that is no number throws FormatException.
            var number = code >= TypeCode.SByte && code <= TypeCode.UInt64 ? (object)double.Parse(value, CultureInfo.InvariantCulture) : value;
            return (T)Convert.ChangeType(number, typeof(T), CultureInfo.InvariantCulture);
        }

        public float GetPropertyAsFloat(string name) { return GetProperty<float>(name, false); }

        public short GetPropertyAsShort(string name) { return GetProperty<short>(name, false); }

        public int GetPropertyAsInt(string name) { return GetProperty<int>(name, false); }

        public bool GetPropertyAsBoolean(string name)
        {
            var value = GetProperty(name);
            // Only "1", or "true" in any case, counts as true; a missing property gives false.
            return value == "1" || string.Equals(value, bool.TrueString, StringComparison.OrdinalIgnoreCase);
        }

        public T GetFirstNonEmptyPropertyWithIndex<T>(string name, int firstIndex = 0)
        {
            // Keeps the keys NAME_n whose n is a whole number of at least firstIndex, and at least
            // 1, ordered numerically. With D, D_1, D_2 and D_10 present, index 0 tries D, D_1,
            // D_2, D_10, and index 2 tries D_2, D_10.
            var indexes = properties.Keys
                .Where(k => k.StartsWith(name + "_", StringComparison.Ordinal))
                .Select(k => int.TryParse(k.Substring(name.Length + 1), out var i) ? i : -1)
                .Where(i => i >= Math.Max(firstIndex, 1))
                .OrderBy(i => i)
                .Select(i => name + "_" + i);
            var names = firstIndex == 0 ? new[] { name }.Concat(indexes) : indexes;
            var first = names.FirstOrDefault(n => !string.IsNullOrEmpty(GetProperty(n)));
            // When no candidate is non-empty, the result is default(T).
            return first == null ? default(T) : GetProperty<T>(first, false);
        }

        public string GetAttributeValue(string name)
        {
            return attributes.TryGetValue(name, out var value) ? value : null;
        }
    }
}
