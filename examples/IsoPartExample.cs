/*
 * Parses an INI-like file into sections of key=value pairs and builds a ToolItem from the [class]
 * values and the [properties] and [attributes] sections. PartDataFinder then picks the matching
 * template class from the ISOPartDataProvider assembly. The example prints the chosen type's name
 * and every public property with its value, sorted by property name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GalviDex.ISOPartDataProxy;

namespace Examples
{
    /// <summary>
    /// Reads a tool item from a text file of name=value lines under [class], [properties] and
    /// [attributes], picks its template class and prints the template data.
    /// </summary>
    internal static class IsoPartExample
    {
        public static void Run(string path)
        {
            var sections = new Dictionary<string, Dictionary<string, string>>();
            // Lines that come before any section header land in properties.
            var section = "properties";
            foreach (var line in File.ReadAllLines(path).Select(l => l.Trim()).Where(l => l.Length > 0 && !l.StartsWith("#")))
            {
                // Trim strips brackets at both ends, so "[class]" gives class; any line starting
                // with '[' counts as a header.
                if (line.StartsWith("["))
                    section = line.Trim('[', ']');
                else
                {
                    if (!sections.ContainsKey(section))
                        sections[section] = new Dictionary<string, string>();
                    // Every other line must contain '=', or eq is -1 and Substring(0, -1) throws.
                    // For "A = 5" the key is "A" and the value "5", and a repeated key overwrites
                    // the earlier value.
                    var eq = line.IndexOf('=');
                    sections[section][line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
                }
            }
            // A missing section becomes an empty dictionary, so a file without [attributes] still
            // builds an item.
            Dictionary<string, string> Section(string name) => sections.TryGetValue(name, out var s) ? s : new Dictionary<string, string>();
            var info = Section("class");
            // Class keys are matched case-sensitively, and any that are absent reach ToolClassInfo
            // as null.
            string Info(string name) => info.TryGetValue(name, out var v) ? v : null;
            var item = new ToolItem(new ToolClassInfo(Info("ISOType"), Info("MCType"), Info("GTCType"), Info("ISOClass")), Section("properties"), Section("attributes"));

            var partData = PartDataFinder.GetPartData(typeof(ISOPartDataProvider.ISOPartDataGeneric).Assembly, item);
            Console.WriteLine("template class: " + partData.GetType().Name);
            foreach (var property in partData.GetType().GetProperties().OrderBy(p => p.Name))
                Console.WriteLine("  " + property.Name + " = " + property.GetValue(partData));
        }
    }
}
