/*
 * Walks through WTDataProvider on the console. It opens the database at once and registers the
 * provider as the application's WTDP. It then lists each schema row's table name and type, and
 * prints the query's column names followed by every row joined with " | ".
 */
using System;
using System.Data;
using System.Linq;
using GalviDex.Base;

namespace Examples
{
    /// <summary>
    /// Opens a database by its path, lists its tables and prints the rows of one query.
    /// </summary>
    internal static class DataExample
    {
        public static void Run(string databasePath, string query)
        {
            var provider = WTDataProvider.GetInstance(databasePath, openConnectionImmediately: true);
            WTApplication.WTDP = provider;
            Console.WriteLine(provider.DisplayName);
            foreach (DataRow table in provider.GetSchema().Rows)
                Console.WriteLine("table: " + table["TABLE_NAME"] + " (" + table["TABLE_TYPE"] + ")");
            var rows = provider.FillDataTable(query);
            Console.WriteLine(string.Join(" | ", rows.Columns.Cast<DataColumn>().Select(c => c.ColumnName)));
            // string.Join calls ToString on each item, so DBNull values print as empty text
            // between the separators.
            foreach (DataRow row in rows.Rows)
                Console.WriteLine(string.Join(" | ", row.ItemArray));
        }
    }
}
