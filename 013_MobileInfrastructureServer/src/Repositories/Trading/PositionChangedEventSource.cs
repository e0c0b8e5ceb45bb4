using System;
using Core.Protobuf.Server.Common;
using Core.Tools.Threading.Asserts;
using Mobile.Domain.Connection;
using Mobile.Infrastructure.Server.Repositories.Positions;

namespace Mobile.Infrastructure.Server.Repositories.Trading
{
    /// <summary>
    /// Passes one kind of position event from the trading connection on to its listeners while
    /// started. Suspend keeps the server subscription but stops raising; Reset drops the
    /// subscription until the next Start.
    /// </summary>
    public abstract class PositionChangedEventSource<TProtoEvent> : IPositionChangedEventSource<TProtoEvent>
        where TProtoEvent : IProtoPositionChangedEvent
    {
        private readonly IServerCommunicator _serverCommunicator;
        private IDisposable _subscription;
        private bool _isSuspended;

        protected PositionChangedEventSource(IServerCommunicator serverCommunicator)
        {
            _serverCommunicator = serverCommunicator;
        }

        public event Action<string, TProtoEvent> PositionChanged;

        public void Start()
        {
            ThreadAssert.IsMain();
            _isSuspended = false;
            _subscription ??= _serverCommunicator.RegisterCallback<TProtoEvent>(OnEventReceived);
        }

        public void Suspend()
        {
            ThreadAssert.IsMain();
            _isSuspended = true;
        }

        public void Reset()
        {
            ThreadAssert.IsMain();
            _subscription?.Dispose();
            _subscription = null;
            _isSuspended = false;
        }

        public void Dispose()
        {
            Reset();
        }

        private void OnEventReceived(TProtoEvent protoEvent, string cmdId)
        {
            if (_isSuspended)
            {
                return;
            }

            PositionChanged?.Invoke(cmdId, protoEvent);
        }
    }
}
