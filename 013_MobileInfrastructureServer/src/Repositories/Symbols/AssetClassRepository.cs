/*
 * The asset class list is fetched over the trading server connection and held keyed by id. The
 * reply callback is registered once in the constructor and handles every list reply, whichever
 * request caused it. Each reply replaces the whole content and marks the repository ready. Every
 * reconnect sends a fresh request, and Dispose removes both the callback and the readiness
 * subscription.
 */
using System;
using System.Linq;
using Core.Container;
using Core.Protobuf.Server.Common;
using Core.Tools.Threading;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Connection;
using Mobile.Domain.Repositories.Collections.Dictionary;
using Mobile.Domain.Symbols;
using Mobile.Infrastructure.Server.Translators;

namespace Mobile.Infrastructure.Server.Repositories.Symbols
{
    /// <summary>
    /// The asset classes of the current trading account. Once the trading connection is ready the asset class list is
    /// asked from the server; its answer fills the repository and makes it ready. A lost connection clears it and makes
    /// it not ready.
    /// </summary>
    [Export(InstanceKind.Singleton, typeof(IAssetClassRepository))]
    public sealed class AssetClassRepository : ReadyStatusProviderBase, IAssetClassRepository, IDisposable
    {
        private readonly IServerCommunicator _serverCommunicator;
        private readonly IAssetClassTranslator _assetClassTranslator;
        private readonly RepositoryItemsDictionary<long, IAssetClass> _assetClasses = new RepositoryItemsDictionary<long, IAssetClass>(c => c.Id);

        public AssetClassRepository(IServerCommunicator serverCommunicator, IAssetClassTranslator assetClassTranslator)
            : base(ThreadKind.Main)
        {
            _serverCommunicator = serverCommunicator;
            _assetClassTranslator = assetClassTranslator;

            _serverCommunicator.RegisterCallback<ProtoAssetClassListRes>(OnAssetClassListReceived);
            _serverCommunicator.IsReadyChanged += OnServerCommunicatorIsReadyChanged;

            // Covers a connection that is already ready at construction, since IsReadyChanged only
            // reports later changes.
            if (_serverCommunicator.IsReady)
            {
                _serverCommunicator.SendRequest(new ProtoAssetClassListReq());
            }
        }

        public IRepositoryItemsDictionary<long, IAssetClass> AssetClasses => _assetClasses;

        private void OnAssetClassListReceived(ProtoAssetClassListRes response, string clientMessageId)
        {
            // Clearing first makes each reply a full replacement, so classes gone from the server
            // disappear here too.
            _assetClasses.Clear();
            _assetClasses.AddRange(response.AssetClass.Select(_assetClassTranslator.ToDomain));
            IsReady = true;
        }

        private void OnServerCommunicatorIsReadyChanged()
        {
            if (_serverCommunicator.IsReady)
            {
                _serverCommunicator.SendRequest(new ProtoAssetClassListReq());
                return;
            }

            // On disconnect the list is emptied, so classes of one account never mix with the next
            // one's. The repository stays not ready until the next reply arrives.
            IsReady = false;
            _assetClasses.Clear();
        }

        public void Dispose()
        {
            _serverCommunicator.IsReadyChanged -= OnServerCommunicatorIsReadyChanged;
            _serverCommunicator.UnregisterCallback<ProtoAssetClassListRes>(OnAssetClassListReceived);
        }
    }
}
