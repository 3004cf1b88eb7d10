/*
 * A query parameter's name, DbType, length, source column and bound value.
 */
using System.Data;

namespace MetaInfo.Types
{
    public class QueryParametersDefinition
    {
        public string Name { get; set; }
        public DbType Type { get; set; }
        public int Length { get; set; }
        public string ColumnName { get; set; }
        public object Value { get; set; }
    }
}
