using System;

/// <summary>
/// A key of a message, or a value under a key: the message types, the trace switch and its Off.
/// </summary>
internal sealed class ContextKey
{
    public static readonly ContextKey Text = new ContextKey("Text");
    public static readonly ContextKey Error = new ContextKey("Error");
    public static readonly ContextKey Shutdown = new ContextKey("Shutdown");
    public static readonly ContextKey Close = new ContextKey("Close");
    public static readonly ContextKey Ping = new ContextKey("Ping");
    public static readonly ContextKey Trace = new ContextKey("Trace");
    public static readonly ContextKey Off = new ContextKey("Off");
    public static readonly ContextKey MessageType = new ContextKey("MessageType");

    private readonly string name;

    public ContextKey(string name)
    {
        this.name = name;
    }

    public bool Matches(ContextKey other)
    {
        return other != null && string.Equals(name, other.name, StringComparison.OrdinalIgnoreCase);
    }

    public override string ToString()
    {
        return name;
    }
}
