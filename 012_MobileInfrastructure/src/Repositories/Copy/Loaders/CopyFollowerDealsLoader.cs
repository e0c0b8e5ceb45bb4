using System;
using System.Linq;
using System.Threading;
using Core.Container;
using Core.Protobuf.JavaMirror.Messages;
using Core.Tools.Extensions;
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.Extensions;
using Mobile.Domain.Copy.Followers;
using Mobile.Domain.Copy.StrategyProviders.History;
using Mobile.Domain.Repositories.Collections;
using Mobile.Infrastructure.Server.Repositories.Copy.History;

namespace Mobile.Infrastructure.Repositories.Copy.Loaders
{
    /// <summary>
    /// The deals of one follower's account (its trader login on its plant), asked for once the account connection is ready; loading until they have come.
    /// </summary>
    public sealed class CopyFollowerDealsLoader : ICopyDealsLoader
    {
        private readonly RepositoryItemsCollection<ICopyDeal> _items = new();
        private readonly CancellationTokenSource _cancellation = new();
        private bool _isLoading = true;

        public CopyFollowerDealsLoader(IFollower follower, ICIdCommunicator cIdCommunicator, ICopyDealTranslator translator)
        {
            Load(follower.TraderLogin, follower.PlantId, cIdCommunicator, translator);
        }

        public IRepositoryItems<ICopyDeal> Items => _items;

        public bool IsLoading
        {
            get => _isLoading;
            private set
            {
                _isLoading = value;
                IsLoadingChanged.Raise();
            }
        }

        public event Action IsLoadingChanged;

        private async void Load(long traderLogin, string plantId, ICIdCommunicator cIdCommunicator, ICopyDealTranslator translator)
        {
            var token = _cancellation.Token;
            await cIdCommunicator.ReadyAsync(token).HandleCancellation();
            if (token.IsCancellationRequested) return;
            var result = await cIdCommunicator.SendRequestAsTask<ProtoJMTraderAccountDealListRes>(
                new ProtoJMTraderAccountDealListReq { TraderLogin = traderLogin, PlantId = plantId }, token).HandleCancellation();
            if (token.IsCancellationRequested) return;
            if (result?.Succeed == true)
                _items.AddRange(result.Response.Deal.Select(translator.Translate).ToList());
            IsLoading = false;
        }

        public void Dispose()
        {
            _cancellation.CancelAndDispose();
        }
    }
}
