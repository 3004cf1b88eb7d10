using System.Data;

namespace MetaInfo.Types
{
    /// <summary>
    /// A field's definition: what a command parameter for it is made of.
    /// </summary>
    public class FieldDefinition
    {
        public string Name { get; set; }
        public DbType Type { get; set; }
        public int Length { get; set; }
        public string ColumnName { get; set; }
        public bool Required { get; set; }
    }

    /// <summary>
    /// Reads the definitions of a database's fields.
    /// </summary>
    public abstract class DBMetaConfigReader
    {
        public abstract bool IsOracle { get; }

        public abstract FieldDefinition GetFieldDefinition(string tableName, string fieldName);

        /// <summary>A field name in square brackets, as Jet SQL writes it.</summary>
        public static string WrapFName(string fieldName)
        {
            return fieldName.StartsWith("[") ? fieldName : "[" + fieldName + "]";
        }
    }
}
