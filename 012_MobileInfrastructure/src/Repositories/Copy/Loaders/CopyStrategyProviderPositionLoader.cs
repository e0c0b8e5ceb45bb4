using System;
using System.Linq;
using System.Threading;
using Core.Container;
using Core.Protobuf.JavaMirror.Messages;
using Core.Tools.Extensions;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.Extensions;
using Mobile.Domain.Copy.Positions;
using Mobile.Domain.Repositories.Collections;
using Mobile.Infrastructure.Server.Repositories.Positions;

namespace Mobile.Infrastructure.Repositories.Copy.Loaders
{
    /// <summary>
    /// The open positions of one strategy provider, asked for once the account connection is ready; the server sends them
    /// all at once, so there is never more to load. Ready once they have come.
    /// </summary>
    [Export(InstanceKind.PerDependency, typeof(ICopyPositionLoader))]
    public sealed class CopyStrategyProviderPositionLoader : ReadyStatusProviderBase, ICopyPositionLoader
    {
        private readonly long _strategyProviderId;
        private readonly ICIdCommunicator _cIdCommunicator;
        private readonly IProtoCHPositionTranslator _translator;
        private readonly RepositoryItemsCollection<ICIdPosition> _items = new();
        private readonly CancellationTokenSource _cancellation = new();

        public CopyStrategyProviderPositionLoader(long strategyProviderId, ICIdCommunicator cIdCommunicator, IProtoCHPositionTranslator translator)
        {
            _strategyProviderId = strategyProviderId;
            _cIdCommunicator = cIdCommunicator;
            _translator = translator;
            LoadMore();
        }

        public IRepositoryItems<ICIdPosition> Items => _items;

        public bool CanLoadMore => false;

        public event Action ReadyToLoadMore;

        public async void LoadMore()
        {
            if (IsReady) return;
            var token = _cancellation.Token;
            await _cIdCommunicator.ReadyAsync(token).HandleCancellation();
            if (token.IsCancellationRequested) return;
            var result = await _cIdCommunicator.SendRequestAsTask<ProtoCHStrategyProviderPositionListRes>(
                new ProtoCHStrategyProviderPositionListReq { StrategyProviderId = _strategyProviderId }, token).HandleCancellation();
            if (token.IsCancellationRequested || result?.Succeed != true) return;
            _items.AddRange(result.Response.Position.Select(_translator.Translate).ToList());
            IsReady = true;
            ReadyToLoadMore.Raise();
        }

        public void Dispose()
        {
            _cancellation.CancelAndDispose();
        }
    }
}
