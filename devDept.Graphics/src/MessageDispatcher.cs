/*
 * Routes each message to a handler picked by its message-type key, first writing it to the log
 * when it carries a trace value other than Off. The handler table is fixed at construction, and
 * Shutdown and Close share one shutdown handler.
 */
using System;
using System.Collections.Generic;

internal sealed class MessageDispatcher : MessageHandlerBase
{
    private readonly ILogSink _log;
    private readonly IReadOnlyDictionary<ContextKey, IMessageHandler> _handlers;

    public MessageDispatcher(
        ILogSink log,
        TextHandler textHandler,
        ErrorHandler errorHandler,
        ShutdownHandler shutdownHandler,
        PingHandler pingHandler)
    {
        _log = log;
        _handlers = new Dictionary<ContextKey, IMessageHandler>
        {
            { ContextKey.Text, textHandler },
            { ContextKey.Error, errorHandler },
            { ContextKey.Shutdown, shutdownHandler },
            { ContextKey.Close, shutdownHandler },
            { ContextKey.Ping, pingHandler },
        };
    }

    public DispatchResult Dispatch(Message message)
    {
        var trace = MessageUtil.GetValue(message, ContextKey.Trace);

        // A missing trace value (null) or one that matches Off skips logging; a null message logs
        // only the looked-up prefix.
        if (trace != null && !trace.Matches(ContextKey.Off))
        {
            var text = ResourceStringLookup.GetString(-393513440) + message?.ToString();
            _log?.Write(text);
        }

        var messageType = MessageUtil.GetValue(message, ContextKey.MessageType);

        if (_handlers.TryGetValue(messageType, out var handler))
        {
            return handler.Handle(message);
        }

        // A type with no handler in the table throws instead of returning a result.
        throw new NotImplementedException(string.Format(ResourceStringLookup.GetString(-393513443), messageType));
    }
}
