/// <summary>
/// Turns a message into a DispatchResult through one handler per message kind. Text is written to a
/// log sink unchanged, and an error is written with an "Error: " prefix. A shutdown sets a flag
/// that can be read afterwards, and a ping is answered by the Pong result alone. Each handler
/// reports its outcome only through the value it returns, so the caller decides what happens next.
/// </summary>
internal enum DispatchResult
{
    Handled,
    Error,
    Shutdown,
    Pong,
}

internal interface ILogSink
{
    void Write(string text);
}

internal interface IMessageHandler
{
    DispatchResult Handle(Message message);
}

internal abstract class MessageHandlerBase
{
}

/// <summary>Writes the message's text to its output.</summary>
internal sealed class TextHandler : MessageHandlerBase, IMessageHandler
{
    private readonly ILogSink output;

    public TextHandler(ILogSink output)
    {
        this.output = output;
    }

    public DispatchResult Handle(Message message)
    {
        output.Write(message.Text);
        return DispatchResult.Handled;
    }
}

/// <summary>Reports the message's text as an error to its output.</summary>
internal sealed class ErrorHandler : MessageHandlerBase, IMessageHandler
{
    private readonly ILogSink output;

    public ErrorHandler(ILogSink output)
    {
        this.output = output;
    }

    public DispatchResult Handle(Message message)
    {
        output.Write("Error: " + message.Text);
        return DispatchResult.Error;
    }
}

/// <summary>Records that a shutdown was asked for.</summary>
internal sealed class ShutdownHandler : MessageHandlerBase, IMessageHandler
{
    /// <summary>
    /// Once set, this stays true, because the setter is private and only Handle sets it; one
    /// instance therefore records any shutdown it has seen.
    /// </summary>
    public bool ShutdownRequested { get; private set; }

    public DispatchResult Handle(Message message)
    {
        ShutdownRequested = true;
        return DispatchResult.Shutdown;
    }
}

/// <summary>Answers a ping.</summary>
internal sealed class PingHandler : MessageHandlerBase, IMessageHandler
{
    public DispatchResult Handle(Message message)
    {
        // The message is ignored entirely; only the result answers the ping.
        return DispatchResult.Pong;
    }
}
