using System;
using System.Linq;
using System.Reflection;

namespace GalviDex.ISOPartDataProxy
{
    public static class PartDataFinder
    {
        /// <summary>
        /// Creates the plug-in's template data classes, keeps those that accept the item, takes the
        /// most derived of them and fills it from the item.
        /// </summary>
        public static IPartData GetPartData(Assembly plugin, IToolItem item)
        {
            var partData = plugin.GetTypes()
                .Where(t => typeof(IPartData).IsAssignableFrom(t) && t.IsClass && !t.IsAbstract && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
                .Select(t => (IPartData)Activator.CreateInstance(t, true))
                .Where(p => p.IsMatchingType(item))
                .OrderByDescending(p => p.InheritanceLevel)
                .FirstOrDefault();
            if (partData != null)
            {
                partData.GetDefaults();
                partData.GetData(item);
            }
            return partData;
        }
    }
}
