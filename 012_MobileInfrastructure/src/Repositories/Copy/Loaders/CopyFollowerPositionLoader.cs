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
    /// The open positions of one follower's account (its trader login on its plant), asked for once the account
    /// connection is ready; the server sends them all at once, so there is never more to load. Ready once they have come.
    /// </summary>
    public sealed class CopyFollowerPositionLoader : ReadyStatusProviderBase, ICopyPositionLoader
    {
        private readonly long _traderLogin;
        private readonly string _plantId;
        private readonly ICIdCommunicator _cIdCommunicator;
        private readonly IProtoCHPositionTranslator _translator;
        private readonly RepositoryItemsCollection<ICIdPosition> _items = new();
        private readonly CancellationTokenSource _cancellation = new();

        public CopyFollowerPositionLoader(long traderLogin, string plantId, ICIdCommunicator cIdCommunicator, IProtoCHPositionTranslator translator)
        {
            _traderLogin = traderLogin;
            _plantId = plantId;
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
            var result = await _cIdCommunicator.SendRequestAsTask<ProtoCHCtidTraderAccountPositionListRes>(
                new ProtoCHCtidTraderAccountPositionListReq { TraderLogin = _traderLogin, PlantId = _plantId }, token).HandleCancellation();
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
