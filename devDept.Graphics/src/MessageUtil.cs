internal static class MessageUtil
{
    /// <summary>
    /// The message's value under the key, or null where it has none.
    /// </summary>
    public static ContextKey GetValue(Message message, ContextKey key)
    {
        ContextKey value = null;
        message?.Values.TryGetValue(key, out value);
        return value;
    }
}
