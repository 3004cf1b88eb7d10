using System.Collections.Generic;
using System.Linq;

/// <summary>
/// A message: its values by key (the message type, the trace switch) and its text.
/// </summary>
internal sealed class Message
{
    public Message(string text, params KeyValuePair<ContextKey, ContextKey>[] values)
    {
        Text = text;
        Values = values.ToDictionary(v => v.Key, v => v.Value);
    }

    public string Text { get; }

    public IReadOnlyDictionary<ContextKey, ContextKey> Values { get; }

    public override string ToString()
    {
        return string.Join(";", Values.Select(v => v.Key + "=" + v.Value)) + ":" + Text;
    }
}
