/*
 * Exposes a BytesReceived event and a method that raises it on the main thread.
 */
using System;

namespace Mobile.Connection.Connection.Services
{
    public interface ISocketBytesReceivedEventSource
    {
        event Action BytesReceived;

        void RaiseInMainThread();
    }
}
