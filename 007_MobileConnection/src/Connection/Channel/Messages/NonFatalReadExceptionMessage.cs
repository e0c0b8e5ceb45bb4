using System;

namespace Mobile.Connection.Connection.Channel.Messages;

/// <summary>
/// A read failed in a way that allows reading again.
/// </summary>
public sealed class NonFatalReadExceptionMessage : IInboundPipelineMessage
{
    public NonFatalReadExceptionMessage(Exception exception)
    {
        Exception = exception;
    }

    public Exception Exception { get; }
}
