/*
 * Fetches a follower's account equity from the server and pushes fresh equity values to callbacks
 * registered per follower. Callbacks are stored in a map keyed by plant id and trader login. Every
 * trading execution event that arrives through the communicator whose plant and login have
 * callbacks triggers a new equity request, and the resulting decimal goes to each of those
 * callbacks. GetFollowerEquityAsync is the one-shot path: it waits until the communicator is ready
 * and then sends the same request. Dispose drops the event subscription and clears every
 * registered callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Connection;
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.Copy.Followers;
using Mobile.Domain.Copy.Followers.Equity;
using Mobile.Domain.Extensions;
using Core.Container;
using Core.Protobuf.Common.Extensions;
using Core.Protobuf.JavaMirror.Messages;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.Threading.Asserts;

namespace Mobile.Infrastructure.Copy.Followers.Equity
{
    [Export(InstanceKind.Singleton, typeof(IFollowerEquityProvider))]
    public class FollowerEquityProvider : IFollowerEquityProvider
    {
        private readonly ICIdCommunicator _cIdCommunicator;
        private readonly IPrivateCancellationToken _instanceCancellationToken;
        /// <summary>
        /// One list of callbacks per plant and trader login; a list may stay in the map empty after
        /// its last callback is unregistered.
        /// </summary>
        private readonly IDictionary<PlantTraderLoginKey, List<Action<decimal>>> _traderLoginUpdateCallbackMap = new Dictionary<PlantTraderLoginKey, List<Action<decimal>>>();
        private readonly IDisposable _tradingExecutionEventSubscription;

        public FollowerEquityProvider(ICIdCommunicator cIdCommunicator, IPrivateCancellationTokenFactory privateCancellationTokenFactory)
        {
            _cIdCommunicator = cIdCommunicator;
            // Subscribed for the whole lifetime of this singleton and released only in Dispose.
            _tradingExecutionEventSubscription = _cIdCommunicator.RegisterCallback<ProtoJMTradingExecutionEvent>(TradingExecutionEventReceived);
            _instanceCancellationToken = privateCancellationTokenFactory.Create();
        }

        public void RegisterEquityUpdateCallback(IFollower follower, Action<decimal> equityUpdateCallback)
        {
            var key = new PlantTraderLoginKey(follower.PlantId, follower.TraderLogin);
            RegisterCallbackInMap(key, equityUpdateCallback);
        }

        public void UnregisterEquityUpdateCallback(IFollower follower, Action<decimal> equityUpdateCallback)
        {
            var key = new PlantTraderLoginKey(follower.PlantId, follower.TraderLogin);
            UnRegisterCallbackFromMap(key, equityUpdateCallback);
        }

        /// <summary>
        /// Must be called on the main thread. Awaiting ReadyAsync first means a request is only
        /// dropped for not being ready if readiness is lost again.
        /// </summary>
        public async Task<decimal?> GetFollowerEquityAsync(IFollower follower, IPublicCancellationToken cancellationToken)
        {
            ThreadAssert.IsMain();
            await _cIdCommunicator.ReadyAsync(cancellationToken);
            return await SendFollowerEquityRequestAsync(follower.PlantId, follower.TraderLogin, cancellationToken);
        }

        /// <summary>
        /// Returns null instead of throwing when the communicator is not ready, when no result
        /// comes back, or when the server reports failure, so callers only have to check for null.
        /// </summary>
        private async Task<decimal?> SendFollowerEquityRequestAsync(string plantId,
            long traderLogin,
            IPublicCancellationToken cancellationToken)
        {
            if (!_cIdCommunicator.IsReady)
            {
                return null;
            }

            var proto = new ProtoJMGetAccountEquityReq {PlantId = plantId, TraderLogin = traderLogin};
            var result = await _cIdCommunicator.SendRequestAsTask<ProtoJMGetAccountEquityRes>(proto, cancellationToken).HandleCancellation();
            if (result?.Succeed != true)
            {
                return null;
            }

            // The raw Equity field is turned into a decimal using the precision carried in the
            // same response.
            var equity = result.Response.ToMoneyWithPrecision(result.Response.Equity);
            return equity;
        }

        /// <summary>
        /// Async void, because it is an event callback; it runs on the main thread, and any
        /// exception raised after the await escapes to the synchronization context.
        /// </summary>
        private async void TradingExecutionEventReceived(ProtoJMTradingExecutionEvent tradingExecutionEvent, string cmdId)
        {
            ThreadAssert.IsMain();
            var plantId = tradingExecutionEvent.PlantId;
            var traderLogin = tradingExecutionEvent.TraderLogin;
            // Skips the server round trip for followers nobody listens to, including keys whose
            // list was emptied by unregistering.
            if (!_traderLoginUpdateCallbackMap.TryGetValue(new PlantTraderLoginKey(plantId, traderLogin), out var callbacks) ||
                callbacks.IsEmpty())
            {
                return;
            }

            // Uses no cancellation token, so the request is not cut short once it has started.
            var equity = await SendFollowerEquityRequestAsync(plantId, traderLogin, PublicCancellationToken.None);
            if (equity is null)
            {
                return;
            }

            var eq = equity.Value;
            // The callbacks receive the value only when the request succeeds; a failed request
            // leaves listeners without any update.
            foreach (var callback in callbacks)
            {
                callback(eq);
            }
        }

        private void RegisterCallbackInMap(PlantTraderLoginKey plantTraderLoginKey, Action<decimal> equityUpdateCallback)
        {
            if (!(_traderLoginUpdateCallbackMap.TryGetValue(plantTraderLoginKey, out var callbacks)))
            {
                _traderLoginUpdateCallbackMap.Add(plantTraderLoginKey, new[] {equityUpdateCallback}.ToList());
                return;
            }

            // Delegate equality (same target and method) stops one handler from being registered
            // twice and then being called twice per event.
            if (callbacks.Contains(equityUpdateCallback))
            {
                return;
            }

            callbacks.Add(equityUpdateCallback);
        }

        private void UnRegisterCallbackFromMap(PlantTraderLoginKey key, Action<decimal> equityUpdateCallback)
        {
            if (!_traderLoginUpdateCallbackMap.TryGetValue(key, out var callbacks))
            {
                return;
            }

            // The emptied list is left in the map; the IsEmpty check in
            // TradingExecutionEventReceived handles that case.
            callbacks.Remove(equityUpdateCallback);
        }

        public void Dispose()
        {
            _tradingExecutionEventSubscription.Dispose();
            _instanceCancellationToken.Cancel();
            // Clearing the map drops every callback, so later events find no listeners.
            _traderLoginUpdateCallbackMap.Clear();
        }
    }
}
