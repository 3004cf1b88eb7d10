using System;
using System.Linq;

namespace ISOPartDataProvider.Extensions
{
    internal static class ArrayExtensions
    {
        /// <summary>The first value that is not zero, else 0.</summary>
        public static float FirstNonZero(this float[] values)
        {
            return values.FirstOrDefault(v => v != 0);
        }

        /// <summary>The mean of the values that are not zero, else 0.</summary>
        public static float AvgNonZero(this float[] values)
        {
            var nonZero = values.Where(v => v != 0).ToArray();
            return nonZero.Length == 0 ? 0 : nonZero.Average();
        }

        /// <summary>The largest of the values.</summary>
        public static float MaxMulti(this float[] values)
        {
            return values.Max();
        }

        /// <summary>The first value that is not null, else null.</summary>
        public static string FirstNonNull(this string[] values)
        {
            return values.FirstOrDefault(v => v != null);
        }
    }

    internal static class StringExtensions
    {
        /// <summary>Whether the text starts with the prefix; null text never does.</summary>
        public static bool StringStartsWith(this string text, string prefix)
        {
            return text != null && text.StartsWith(prefix, StringComparison.Ordinal);
        }

        /// <summary>
        /// Whether the item is a screw (ISO 13399 type 5_5.2.7), told by its ISO type, else by its
        /// ISO class; null when neither is known.
        /// </summary>
        public static bool? IsScrew(this string isoType, string isoClass)
        {
            if (!string.IsNullOrEmpty(isoType))
                return isoType.StartsWith("5_5.2.7", StringComparison.Ordinal);
            if (!string.IsNullOrEmpty(isoClass))
                return isoClass.IndexOf("SCREW", StringComparison.OrdinalIgnoreCase) >= 0;
            return null;
        }
    }
}
