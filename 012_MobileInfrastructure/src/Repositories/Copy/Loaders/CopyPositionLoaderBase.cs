/*
 * Base for loaders that fetch one list of open copy positions. The constructor stores the request
 * and selector and starts LoadMore. LoadMore waits for the connection, sends the request, and
 * translates the selected positions into Items. It then marks the loader ready and raises
 * ReadyToLoadMore. Dispose cancels a load in progress.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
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
    /// The open positions that one request lists, asked for once the account connection is ready; the server sends them
    /// all at once, so there is never more to load. Ready once they have come.
    /// </summary>
    public abstract class CopyPositionLoaderBase<TResponse> : ReadyStatusProviderBase, ICopyPositionLoader where TResponse : class
    {
        /// <summary>
        /// Kept in fields so that a later LoadMore call can send the same request again.
        /// </summary>
        private readonly object _request;
        private readonly Func<TResponse, List<ProtoCHPosition>> _positions;
        private readonly ICIdCommunicator _cIdCommunicator;
        private readonly IProtoCHPositionTranslator _translator;
        private readonly RepositoryItemsCollection<ICIdPosition> _items = new();
        private readonly CancellationTokenSource _cancellation = new();

        protected CopyPositionLoaderBase(object request, Func<TResponse, List<ProtoCHPosition>> positions, ICIdCommunicator cIdCommunicator, IProtoCHPositionTranslator translator)
        {
            _request = request;
            _positions = positions;
            _cIdCommunicator = cIdCommunicator;
            _translator = translator;
            // Only the first attempt comes from the constructor; callers may try again through
            // LoadMore.
            LoadMore();
        }

        public IRepositoryItems<ICIdPosition> Items => _items;

        /// <summary>
        /// Always false: one response brings every position.
        /// </summary>
        public bool CanLoadMore => false;

        public event Action ReadyToLoadMore;

        public async void LoadMore()
        {
            // Once ready, further calls send nothing, so positions are never added twice.
            if (IsReady) return;
            var token = _cancellation.Token;
            await _cIdCommunicator.ReadyAsync(token).HandleCancellation();
            if (token.IsCancellationRequested) return;
            var result = await _cIdCommunicator.SendRequestAsTask<TResponse>(_request, token).HandleCancellation();
            // A failed request leaves the loader not ready and Items unchanged, so a later
            // LoadMore retries. A cancelled one just stops.
            if (token.IsCancellationRequested || result?.Succeed != true) return;
            _items.AddRange(_positions(result.Response).Select(_translator.Translate).ToList());
            // Items are filled before the ready flag is set and before the event is raised, so
            // handlers already see the positions.
            IsReady = true;
            ReadyToLoadMore.Raise();
        }

        public void Dispose()
        {
            // Cancels any load in progress; the token checks make it stop before it changes Items
            // or readiness.
            _cancellation.CancelAndDispose();
        }
    }
}
