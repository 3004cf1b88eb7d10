using Microsoft.Win32;

namespace LanriNor
{
    public static class WTDataExchange
    {
        /// <summary>A registry value, or the default where there is none.</summary>
        public static object GetRegistry(string keyPath, string valueName, object defaultValue)
        {
            return Registry.GetValue(keyPath, valueName, defaultValue) ?? defaultValue;
        }
    }
}
