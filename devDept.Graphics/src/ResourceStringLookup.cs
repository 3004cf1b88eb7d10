using System.Globalization;

/// <summary>
/// The code keeps its strings behind numeric keys. They stay hidden: a key gives its own decimal
/// text.
/// </summary>
internal static class ResourceStringLookup
{
    public static string GetString(int key)
    {
        return key.ToString(CultureInfo.InvariantCulture);
    }
}
