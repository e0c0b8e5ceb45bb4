/*
 * Singleton event source that signals received socket bytes. RaiseInMainThread can be called from
 * any thread. It posts the event to the main thread at BelowInput priority, so subscribers such as
 * the critical request timeout service always run on the main thread.
 */
using System;
using Core.Container;
using Core.Tools.Extensions;
using Core.Tools.Threading.Dispatcher;
using JetBrains.Annotations;

namespace Mobile.Connection.Connection.Services
{
    [Export(InstanceKind.Singleton, typeof(ISocketBytesReceivedEventSource))]
    public class SocketBytesReceivedEventSource : ISocketBytesReceivedEventSource
    {
        [NotNull] private readonly IMainThreadDispatcher _mainThreadDispatcher;

        public SocketBytesReceivedEventSource([NotNull] IMainThreadDispatcher mainThreadDispatcher)
        {
            _mainThreadDispatcher = mainThreadDispatcher;
        }

        public void RaiseInMainThread()
        {
            // The raise is queued, not run inline, so the subscribers run later on the main
            // dispatcher and never on the calling thread.
            _mainThreadDispatcher.ExecuteAsync(Raise, nameof(SocketBytesReceivedEventSource) + ".Raise",
                DispatcherPriority.BelowInput);
        }

        public event Action BytesReceived;

        private void Raise()
        {
            // With no subscribers, the queued raise does nothing.
            BytesReceived?.Raise();
        }
    }
}
