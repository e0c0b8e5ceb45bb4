/*
 * Exception for a closed WebSocket that carries the caller's message; NetworkErrorHandler logs it
 * only as a warning.
 */
using System;

namespace Mobile.Connection.Connection.Sockets;

public class WebSocketClosedException : Exception
{
    public WebSocketClosedException(string message)
        : base(message)
    {
    }
}
