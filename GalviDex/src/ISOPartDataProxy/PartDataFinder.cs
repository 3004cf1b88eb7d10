using System;
using System.Linq;
using System.Reflection;

namespace GalviDex.ISOPartDataProxy
{
    public static class PartDataFinder
    {
        /// <summary>
        /// Creates the plug-in's template data classes that declare their own IsMatchingType (or keep
        /// the root's catch-all), keeps those that accept the item or whose PartHandler names its ISO
        /// or MC type, takes the most derived of them and fills it from the item.
        /// </summary>
        public static IPartData GetPartData(Assembly plugin, IToolItem item)
        {
            var partData = plugin.GetTypes()
                .Where(t => typeof(IPartData).IsAssignableFrom(t) && t.IsClass && !t.IsAbstract && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
                .Where(DeclaresIsMatchingType)
                .Select(t => (IPartData)Activator.CreateInstance(t, true))
                .Where(p => p.IsMatchingType(item) || p.GetType().GetCustomAttributes<PartHandlerAttribute>().Any(h => h.Name == item.ClassInfo.ISOType || h.Name == item.ClassInfo.MCType))
                .OrderByDescending(p => p.InheritanceLevel)
                .FirstOrDefault();
            if (partData != null)
            {
                partData.GetDefaults();
                partData.GetData(item);
            }
            return partData;
        }

        private static bool DeclaresIsMatchingType(Type type)
        {
            var isMatchingType = type.GetMethod(nameof(IPartData.IsMatchingType), new[] { typeof(IToolItem) });
            return isMatchingType.DeclaringType == type || isMatchingType.GetBaseDefinition().DeclaringType == isMatchingType.DeclaringType;
        }
    }
}
