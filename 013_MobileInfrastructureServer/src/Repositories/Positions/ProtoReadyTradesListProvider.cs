/*
 * Requests the ready trades list from the server whenever the communicator becomes ready, and once
 * at construction if it already is. Each response replaces the stored positions and pending orders
 * and raises TradesReceived. Consumers then take each collection through its GetAndClear method,
 * which hands over the current collection and resets it to empty.
 */
using Core.Container;
using Core.Protobuf.Server.Common;
using Core.Tools.Extensions;
using Mobile.Domain.Connection;
using System;
using System.Collections.Generic;

namespace Mobile.Infrastructure.Server.Repositories.Positions
{
    [Export(typeof(IProtoReadyTradesListProvider), InstanceKind.Single)]
    public class ProtoReadyTradesListProvider : IProtoReadyTradesListProvider, IDisposable
    {
        public event Action TradesReceived;

        #region fields

        readonly IServerCommunicator _serverCommunicator;

        /// <summary>
        /// Both start as empty arrays, so a GetAndClear call before any response returns an empty
        /// collection rather than null.
        /// </summary>
        IReadOnlyCollection<ProtoOrder> _protoOrders = Array.Empty<ProtoOrder>();
        IReadOnlyCollection<ProtoPosition> _protoPositions = Array.Empty<ProtoPosition>();

        #endregion

        #region constructor

        public ProtoReadyTradesListProvider(IServerCommunicator serverCommunicator)
        {
            _serverCommunicator = serverCommunicator;

            _serverCommunicator.Ready += OnServerCommunicatorReady;
            _serverCommunicator.RegisterCallback<ProtoReadyTradesListRes>(OnTradesLostResponse);

            // Covers the case where the communicator was already ready before this instance
            // subscribed to Ready.
            if (_serverCommunicator.IsReady)
            {
                RequestTrades();
            }
        }

        #endregion

        #region methods

        /// <summary>
        /// A second call before the next response returns an empty collection; positions and orders
        /// are cleared independently of each other.
        /// </summary>
        public IReadOnlyCollection<ProtoPosition> GetAndClearProtoPositions()
        {
            var positions = _protoPositions;
            _protoPositions = Array.Empty<ProtoPosition>();
            return positions;
        }

        public IReadOnlyCollection<ProtoOrder> GetAndClearProtoOrders()
        {
            var protoOrders = _protoOrders;
            _protoOrders = Array.Empty<ProtoOrder>();
            return protoOrders;
        }

        #endregion

        #region private

        void OnTradesLostResponse(ProtoReadyTradesListRes protoReadyTradesListRes, string cmdId)
        {
            // Replaces any collection not yet taken, rather than merging with it.
            _protoPositions = protoReadyTradesListRes.Position;
            _protoOrders = protoReadyTradesListRes.PendingOrder;

            TradesReceived.Raise();
        }

        void OnServerCommunicatorReady()
        {
            RequestTrades();
        }

        void RequestTrades()
        {
            _serverCommunicator.SendRequest(new ProtoReadyTradesListReq());
        }

        #endregion

        #region IDisposable members

        /// <summary>
        /// <see cref="System.IDisposable.Dispose()"/>.
        /// </summary>
        public void Dispose()
        {
            _serverCommunicator.Ready -= OnServerCommunicatorReady;
            _serverCommunicator.UnregisterCallback<ProtoReadyTradesListRes>(OnTradesLostResponse);
        }

        #endregion
    }
}
