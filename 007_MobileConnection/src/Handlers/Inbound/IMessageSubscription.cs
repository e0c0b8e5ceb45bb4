using System;

namespace Mobile.Connection.Handlers.Inbound
{
    /// <summary>
    /// Raises Received for each inbound message of type T.
    /// </summary>
    public interface IMessageSubscription<T>
    {
        event Action<T> Received;
    }
}
