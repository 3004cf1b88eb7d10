/*
 * Builds a field definition from the provider's Columns schema. It asks the provider for the one
 * column of the table and throws WTDataBoundException when no row comes back. Type, length and
 * nullability are mapped through the provider's own conversions.
 */
using System;
using System.Data;
using System.Linq;
using GalviDex.Base;

namespace MetaInfo.Types
{
    /// <summary>
    /// Reads field definitions from the provider's schema (the Columns collection).
    /// </summary>
    public class DBMetaSchemaConfigReader : DBMetaConfigReader
    {
        private readonly WTDataProvider provider;

        public DBMetaSchemaConfigReader(WTDataProvider provider)
        {
            this.provider = provider;
        }

        /// <summary>
        /// Parses the connection string anew on each read, since nothing is cached.
        /// </summary>
        public override bool IsOracle { get { return new GenericDataSource(provider.ConnectionString).IsOracle; } }

        public override FieldDefinition GetFieldDefinition(string tableName, string fieldName)
        {
            // The schema call is restricted to the table and the field, so when several rows
            // match, only the first is used.
            var column = provider.GetSchema(WTDataProvider.DbSchemaTarget.Columns, tableName, fieldName).AsEnumerable().FirstOrDefault();
            if (column == null)
                throw new WTDataBoundException($"No field '{fieldName}' in table '{tableName}'");
            var length = column["CHARACTER_MAXIMUM_LENGTH"];
            // Name and ColumnName both take COLUMN_NAME as the schema spells it, not the caller's
            // fieldName.
            return new FieldDefinition
            {
                Name = (string)column["COLUMN_NAME"],
                ColumnName = (string)column["COLUMN_NAME"],
                Type = provider.GetFieldTypeByProviderDbType(column["DATA_TYPE"]),
                Length = length == DBNull.Value ? 0 : Convert.ToInt32(length),
                Required = !provider.IsNullableField(column["IS_NULLABLE"]),
            };
        }
    }
}
