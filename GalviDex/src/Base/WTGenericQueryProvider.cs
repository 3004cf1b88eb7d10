using System;
using System.Data;
using System.Linq;

namespace GalviDex.Base
{
    /// <summary>
    /// Builds the SQL the data provider needs beyond plain statements.
    /// </summary>
    public class WTGenericQueryProvider
    {
        private readonly WTDataProvider provider;

        private WTGenericQueryProvider(WTDataProvider provider)
        {
            this.provider = provider;
        }

        public static WTGenericQueryProvider GetInstance(WTDataProvider provider)
        {
            return new WTGenericQueryProvider(provider);
        }

        /// <summary>
        /// The largest sum, over the table's records, of the lengths of the columns the filter
        /// takes; NULL counts 0.
        /// </summary>
        public string S_BuildMaxSizeByTypeSQLString(string tableName, Func<DataColumn, bool> columnFilter)
        {
            var columns = provider.GetColumnsByType(tableName, columnFilter);
            if (columns.Count == 0)
                return "SELECT 0";
            return "SELECT MAX(" + string.Join(" + ", columns.Select(c => $"IIF([{c}] IS NULL, 0, LEN([{c}]))")) + ") FROM " + tableName;
        }
    }
}
