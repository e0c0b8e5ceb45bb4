using System;

namespace Mobile.Connection.Connection.Channel.Messages;

/// <summary>
/// A handler or the socket failed; the connection cannot go on.
/// </summary>
public sealed class PipelineFailureMessage : IInboundPipelineMessage
{
    public PipelineFailureMessage(Exception exception)
    {
        Exception = exception;
    }

    public Exception Exception { get; }
}
