using System.Text.RegularExpressions;

namespace MetaInfo.Types
{
    public static class WTDataBoundMetaDescriptor
    {
        /// <summary>The parameter name of a field: "@" and the name, other characters as "_".</summary>
        public static string FieldNameToParamName(string fieldName)
        {
            return "@" + Regex.Replace(fieldName, @"\W", "_");
        }
    }
}
