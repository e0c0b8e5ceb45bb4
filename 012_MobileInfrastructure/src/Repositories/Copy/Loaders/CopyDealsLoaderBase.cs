/*
 * Base for loaders that fetch one list of copy deals. Construction starts the load: it waits for
 * the connection, sends the given request, and uses the deals selector to pick deals from the
 * response. The deals are translated into Items and then IsLoading is cleared. Dispose cancels the
 * load, and no later step runs after that.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Core.Protobuf.JavaMirror.Messages;
using Core.Tools.Extensions;
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.Extensions;
using Mobile.Domain.Copy.StrategyProviders.History;
using Mobile.Domain.Repositories.Collections;
using Mobile.Infrastructure.Server.Repositories.Copy.History;

namespace Mobile.Infrastructure.Repositories.Copy.Loaders
{
    /// <summary>
    /// The deals that one request lists, asked for once the account connection is ready; loading until they have come.
    /// </summary>
    public abstract class CopyDealsLoaderBase<TResponse> : ICopyDealsLoader where TResponse : class
    {
        private readonly RepositoryItemsCollection<ICopyDeal> _items = new();
        private readonly CancellationTokenSource _cancellation = new();
        /// <summary>
        /// True from the start, since the load begins in the constructor.
        /// </summary>
        private bool _isLoading = true;

        protected CopyDealsLoaderBase(object request, Func<TResponse, List<ProtoJMDeal>> deals, ICIdCommunicator cIdCommunicator, ICopyDealTranslator translator)
        {
            // The request, selector and services are passed in rather than read from the derived
            // class, because this runs before the derived constructor body.
            Load(request, deals, cIdCommunicator, translator);
        }

        public IRepositoryItems<ICopyDeal> Items => _items;

        public bool IsLoading
        {
            get => _isLoading;
            private set
            {
                _isLoading = value;
                // Raised on every assignment, even when the value does not change.
                IsLoadingChanged.Raise();
            }
        }

        public event Action IsLoadingChanged;

        /// <summary>
        /// Async void: the caller cannot await it, and it runs synchronously up to its first await.
        /// </summary>
        private async void Load(object request, Func<TResponse, List<ProtoJMDeal>> deals, ICIdCommunicator cIdCommunicator, ICopyDealTranslator translator)
        {
            var token = _cancellation.Token;
            await cIdCommunicator.ReadyAsync(token).HandleCancellation();
            // After each await, a cancelled token means the loader was disposed; the method stops,
            // leaving IsLoading true with no event.
            if (token.IsCancellationRequested) return;
            var result = await cIdCommunicator.SendRequestAsTask<TResponse>(request, token).HandleCancellation();
            if (token.IsCancellationRequested) return;
            // On a failed request Items stays empty, yet IsLoading still becomes false, so "not
            // loading" does not mean success.
            if (result?.Succeed == true)
                _items.AddRange(deals(result.Response).Select(translator.Translate).ToList());
            IsLoading = false;
        }

        public void Dispose()
        {
            // Cancels the load in progress; the token checks above make it stop at its next step.
            _cancellation.CancelAndDispose();
        }
    }
}
