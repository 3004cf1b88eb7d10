using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace LanriNor.Utils
{
    public static class Extensions
    {
        /// <summary>The column's value in the table's first row as T; default without one.</summary>
        public static T FValue<T>(this DataTable table, string columnName)
        {
            if (table.Rows.Count == 0 || table.Rows[0][columnName] == DBNull.Value)
                return default;
            return Cvt.ConvertValue<T>(table.Rows[0][columnName]);
        }

        /// <summary>Replaces each item by the function's result.</summary>
        public static void ForEachAsFor<T>(this List<T> list, Func<T, T> function)
        {
            for (int i = 0; i < list.Count; i++)
                list[i] = function(list[i]);
        }

        public static bool Contains(this string[] values, string value, StringComparison comparison)
        {
            return values.Any(v => string.Equals(v, value, comparison));
        }

        /// <summary>A name without its enclosing square brackets.</summary>
        public static string UnwrapSquareBrackets(this string name)
        {
            return name.StartsWith("[") && name.EndsWith("]") ? name.Substring(1, name.Length - 2) : name;
        }
    }
}
