/*
 * Keeps two maps, by id and by case-insensitive name, plus a queue of completion callbacks for
 * lookups that arrived too early. Find makes a promise and either completes it now or queues its
 * completer. A list response replaces both maps, sets ready and runs the queue. Losing the
 * communicator clears the maps, sets not ready and runs the queue, so the queued lookups fail.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Core.Container;
using Core.Protobuf.Server.Common;
using Core.Tools.Threading;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Connection;
using Mobile.Domain.Promises;
using Mobile.Domain.Repositories.Assets;
using Mobile.Domain.Symbols;
using Mobile.Infrastructure.Server.Symbol;

namespace Mobile.Infrastructure.Server.Repositories.Assets
{
    /// <summary>
    /// The assets of the current trading account. Once the trading connection is ready the asset list
    /// is asked from the server; its answer fills the repository and makes it ready. A lookup made
    /// before that waits for the answer; an id or name the list does not hold fails. A lost
    /// connection clears the list, fails the waiting lookups and makes it not ready.
    /// </summary>
    [Export(InstanceKind.Singleton, typeof(IAssetRepository))]
    public sealed class AssetRepository : ReadyStatusProviderBase, IAssetRepository, IDisposable
    {
        private readonly IServerCommunicator _serverCommunicator;
        private readonly IAssetTranslator _assetTranslator;
        private readonly Dictionary<long, IAsset> _assetsById = new Dictionary<long, IAsset>();
        /// <summary>
        /// Names compare ignoring case, so "EUR" and "eur" find the same asset; among names equal
        /// ignoring case, the last one in a response wins in this map only.
        /// </summary>
        private readonly Dictionary<string, IAsset> _assetsByName = new Dictionary<string, IAsset>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Completers of lookups made while the communicator was ready but the list had not
        /// arrived; each one checks readiness again when it runs.
        /// </summary>
        private readonly List<Action> _waitingLookups = new List<Action>();

        public AssetRepository(IServerCommunicator serverCommunicator, IAssetTranslator assetTranslator)
            : base(ThreadKind.Main)
        {
            _serverCommunicator = serverCommunicator;
            _assetTranslator = assetTranslator;

            _serverCommunicator.RegisterCallback<ProtoAssetListRes>(OnAssetListReceived);
            _serverCommunicator.IsReadyChanged += OnServerCommunicatorIsReadyChanged;

            // Asks at once if the communicator is already ready at construction, because the
            // handler only reacts to later changes.
            if (_serverCommunicator.IsReady)
            {
                RequestAssets();
            }
        }

        public IPromise<AssetPromiseResult> GetAssetByIdAsync(long assetId, CancellationToken token)
        {
            return Find(() => _assetsById.TryGetValue(assetId, out var asset) ? asset : null, token);
        }

        public IPromise<AssetPromiseResult> GetAssetByNameAsync(string assetName, CancellationToken token = default)
        {
            // A null name fails the lookup here, since Dictionary.TryGetValue would throw
            // ArgumentNullException for a null key.
            return Find(() => assetName != null && _assetsByName.TryGetValue(assetName, out var asset) ? asset : null, token);
        }

        public bool Contains(IAsset asset)
        {
            // Compares references as well as ids, so an asset object from an earlier list, or a
            // copy with the same id, is not contained.
            return asset != null && _assetsById.TryGetValue(asset.AssetId, out var kept) && ReferenceEquals(kept, asset);
        }

        private IPromise<AssetPromiseResult> Find(Func<IAsset> lookUp, CancellationToken token)
        {
            var result = new Promise<AssetPromiseResult>(token);

            void Complete()
            {
                // Guards against completing twice and against completing after the token was
                // cancelled.
                if (result.IsCompleted || token.IsCancellationRequested)
                {
                    return;
                }

                // Looks up only while ready, so a completer run after a disconnect gives a failed
                // result rather than an old hit.
                var asset = IsReady ? lookUp() : null;
                result.RaiseCompleted(asset != null ? new AssetPromiseResult(asset) : new AssetPromiseResult(false));
            }

            // Repository ready: answer now from the maps. Communicator not ready: fail now, since
            // no list will come. Communicator ready but the list still pending: queue.
            if (IsReady || !_serverCommunicator.IsReady)
            {
                Complete();
            }
            else
            {
                // A completer stays queued even if its token is cancelled; at the next flush it
                // returns without effect.
                _waitingLookups.Add(Complete);
            }

            return result;
        }

        private void RequestAssets()
        {
            _serverCommunicator.SendRequest(new ProtoAssetListReq());
        }

        private void OnAssetListReceived(ProtoAssetListRes response, string clientMessageId)
        {
            // Each response replaces the whole list, so assets missing from it disappear; for a
            // duplicate id or name the last one wins.
            _assetsById.Clear();
            _assetsByName.Clear();
            foreach (var asset in response.Asset.Select(_assetTranslator.ToDomain))
            {
                _assetsById[asset.AssetId] = asset;
                _assetsByName[asset.Name] = asset;
            }

            // Ready is set before the flush so that the queued lookups search the new maps.
            IsReady = true;
            CompleteWaitingLookups();
        }

        private void OnServerCommunicatorIsReadyChanged()
        {
            // Asks again every time the communicator becomes ready; lookups made meanwhile queue
            // until the answer arrives.
            if (_serverCommunicator.IsReady)
            {
                RequestAssets();
                return;
            }

            // Disconnected: the assets belong to a session that is gone.
            IsReady = false;
            // The maps are cleared and IsReady is set false before the flush, so every waiting
            // lookup completes with a failed result.
            _assetsById.Clear();
            _assetsByName.Clear();
            CompleteWaitingLookups();
        }

        private void CompleteWaitingLookups()
        {
            // Copies, then clears, before running; a lookup started from a completion handler
            // inside the loop then goes into the emptied list instead of changing the one being
            // iterated.
            var lookups = _waitingLookups.ToArray();
            _waitingLookups.Clear();
            foreach (var lookup in lookups)
            {
                lookup();
            }
        }

        public void Dispose()
        {
            _serverCommunicator.IsReadyChanged -= OnServerCommunicatorIsReadyChanged;
            _serverCommunicator.UnregisterCallback<ProtoAssetListRes>(OnAssetListReceived);
            // Queued lookups are dropped here without being completed.
            _waitingLookups.Clear();
        }
    }
}
