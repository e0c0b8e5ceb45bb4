/*
 * Disposable connection that combines promise, task-with-timeout and plain request sending with
 * ready status. Connect, Disconnect with a Manually default reason, and the Connected and
 * Disconnected events cover its lifecycle, and MarkAsMainConnection flags it as main.
 */
using System;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Connection;
using Mobile.Domain.Connection.Tasks;

namespace Mobile.Domain.CId
{
    public interface ICIdConnection : IRequestAsPromiseSender, IRequestAsTaskSenderWithTimeout, IReadyStatusProvider, IRequestSender,
        IDisposable
    {
        string CurrentProxyName { get; }
        int CurrentProxyPort { get; }
        void Connect();
        void Disconnect(DisconnectReason disconnectReason = DisconnectReason.Manually);
        /// <summary>
        /// Handlers receive the event plus a string; the returned IDisposable and
        /// UnregisterCallback both take a registration back out, and UnregisterCallback expects the
        /// same delegate instance.
        /// </summary>
        IDisposable RegisterCallback<TEvent>(Action<TEvent, string> handler);
        void UnregisterCallback<TEvent>(Action<TEvent, string> handler);
        event Action Connected;
        event Action<DisconnectReason> Disconnected;
        void MarkAsMainConnection();
    }
}
