/*
 * Keeps a sorted, de-duplicated collection of chat messages fed by a message loader. Messages come
 * from three places: an initial batch of latest messages, older pages requested through
 * StartLoadingMore, and single messages pushed through the loader's AddedOrUpdated event. The
 * initial load runs through a singular async operation that is started in the constructor and
 * again each time the loader becomes ready; that load sets IsReady to true after it adds its
 * messages. Each loader-ready transition clears the collection, resets the end-of-history flag and
 * swaps the session cancellation token, so paging requests from the previous session are cancelled
 * and their results discarded. When the loader becomes not ready, only IsReady drops and the
 * stored messages stay.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.Threading;
using Core.Tools.Threading.Asserts;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Async;
using Mobile.Domain.Chat;
using Mobile.Domain.Extensions;
using Mobile.Domain.Repositories.Collections;
using Mobile.Domain.Repositories.Collections.Dictionary;

namespace Mobile.Infrastructure.CId.Chat
{
    [Export(typeof(IAllChatMessageRepository))]
    public class AllChatMessageRepository : ReadyStatusProviderBase, IDisposable, IAllChatMessageRepository
    {
        private static readonly ILogger _logger = LoggerFactory.GetClassLogger($"AllChatMessageRepository");
        private readonly IBuildConfiguration _buildConfiguration;
        private readonly IChatMessageLoader _chatMessageLoader;
        private readonly IRepositoryDomainObjectsDictionary<IChatMessage> _messages;
        private readonly ISingularAsyncOperation _singularAsyncOperation;
        private bool _isLoading;
        /// <summary>
        /// Set once the loader answers an older-messages request with null or an empty page; it
        /// blocks further StartLoadingMore calls until OnLoaderReady resets it.
        /// </summary>
        private bool _noMoreItems;
        /// <summary>
        /// Identifies the current loader session; StartLoadingMore compares its captured instance
        /// with this field after awaiting, to detect that OnLoaderReady replaced it.
        /// </summary>
        private IPrivateCancellationToken _sessionCancellationToken;

        public AllChatMessageRepository(
            IChatMessageLoader chatMessageLoader,
            ISingularAsyncOperationFactory singularAsyncOperationFactory,
            IPrivateCancellationTokenFactory privateCancellationTokenFactory,
            IRepositoryDomainObjectsDictionaryFactory repositoryDomainObjectsDictionaryFactory,
            IBuildConfiguration buildConfiguration)
            : base(ThreadKind.Main)
        {
            _chatMessageLoader = chatMessageLoader;
            _buildConfiguration = buildConfiguration;
            _messages = repositoryDomainObjectsDictionaryFactory.CreateSorted<IChatMessage>();
            // The operation wraps TryToSendRequestAsync; starting it here requests the first
            // batch, which returns early if the loader is not ready yet, and OnLoaderReady starts
            // it again later.
            _singularAsyncOperation = singularAsyncOperationFactory.Create(nameof(AllChatMessageRepository), TryToSendRequestAsync);
            _singularAsyncOperation.Start();
            _sessionCancellationToken = privateCancellationTokenFactory.Create();

            _chatMessageLoader.NotReady += OnLoaderNotReady;
            _chatMessageLoader.Ready += OnLoaderReady;
            _chatMessageLoader.AddedOrUpdated += OnNewMessageEventReceived;
        }

        public IRepositoryItems<IChatMessage> Messages => _messages;

        public bool IsLoading
        {
            get => _isLoading;
            // Raises IsLoadingChanged only on an actual change, so assigning the same value again
            // logs and notifies nothing.
            private set
            {
                if (_isLoading == value)
                {
                    return;
                }

                _isLoading = value;

                _logger.Info($"IsLoading: {_isLoading}");

                IsLoadingChanged.Raise();
            }
        }

        public event Action? IsLoadingChanged;

        public event Action? LastMessagesLoaded;

        /// <summary>
        /// Requests the page that precedes the first key of the sorted collection and merges it in.
        /// It does nothing when the loader is not ready, when nothing is loaded yet (paging needs
        /// an anchor id), when history is exhausted or when the loader is already paging.
        /// </summary>
        public async void StartLoadingMore()
        {
            ThreadAssert.IsMain();

            if (_chatMessageLoader.IsNotReady() ||
                _messages.Count == 0 ||
                _noMoreItems ||
                _chatMessageLoader.IsLoadingMore)
            {
                return;
            }

            // With at least one message present, this is the first id in the dictionary's sort
            // order; an id of 0 is treated as no usable anchor.
            long lastKnownMessageId = _messages.Keys.FirstOrDefault();

            if (lastKnownMessageId == 0)
            {
                return;
            }

            // Captured before the await so the check below compares against a field that
            // OnLoaderReady may have replaced in the meantime.
            IPrivateCancellationToken sessionToken = _sessionCancellationToken;
            IChatMessage[]? newItems = await _chatMessageLoader
                                               .LoadMore(lastKnownMessageId, sessionToken.PublicToken)
                                               .HandleCancellationForNullable();

            // A page requested in an earlier loader session is dropped.
            if (sessionToken != _sessionCancellationToken)
            {
                return;
            }

            // This check runs after the session check, so a null coming from a replaced session
            // never marks history as exhausted for the new session.
            if (newItems is null)
            {
                _noMoreItems = true;

                return;
            }

            // An empty page also ends paging, but the add below still runs and adds nothing.
            if (newItems.Length == 0)
            {
                _noMoreItems = true;
            }

            // Ids already present are skipped, for example a message that the push event delivered
            // while this page was in flight.
            IEnumerable<IChatMessage> newUniqueItems =
                newItems.Where(message => _messages.ContainsKey(message.Id) == false);
            _messages.AddRange(newUniqueItems);
        }

        private void OnLoaderNotReady()
        {
            IsReady = false;
        }

        /// <summary>
        /// Adds a pushed message only when its id is new; for an id already stored, the existing
        /// message is kept and only a log line is written.
        /// </summary>
        private void OnNewMessageEventReceived(IChatMessage newMessage)
        {
            if (_messages.ContainsKey(newMessage.Id) == false)
            {
                _logger.Info($"{nameof(OnNewMessageEventReceived)}: {newMessage.Id}");

                _messages.Add(newMessage);
            }
            else
            {
                _logger.Info($"{nameof(OnNewMessageEventReceived)}: {newMessage.Id} already exists");
            }
        }

        private void OnLoaderReady()
        {
            // Reset order: drop the old messages and the end-of-history flag, cancel the old
            // session so an in-flight LoadMore is abandoned, install a fresh token, then rerun the
            // initial load.
            _messages.Clear();
            _noMoreItems = false;
            _sessionCancellationToken.TryCancel();
            _sessionCancellationToken = new PrivateCancellationToken();
            _singularAsyncOperation.Start();
        }

        private async Task TryToSendRequestAsync(IPublicCancellationToken cancellationToken)
        {
            // Returning here leaves IsReady and IsLoading unchanged; a later loader-ready event
            // starts another attempt.
            if (_chatMessageLoader.IsNotReady() || _buildConfiguration.ChatEnabled == false)
            {
                return;
            }

            IsLoading = true;
            IChatMessage[]? lastMessages = await _chatMessageLoader.LoadLastMessages(cancellationToken);
            IsLoading = false;

            // A null batch ends the attempt without raising LastMessagesLoaded or setting IsReady;
            // IsLoading is already back to false by this point.
            if (lastMessages is null)
            {
                return;
            }

            IEnumerable<IChatMessage> newUniqueItems =
                lastMessages.Where(message => _messages.ContainsKey(message.Id) == false);
            _messages.AddRange(newUniqueItems);

            // Listeners are notified only after the messages are in the collection, and readiness
            // is set last.
            LastMessagesLoaded.Raise();

            IsReady = true;
        }

        /// <summary>
        /// Detaches from the loader first so no handler runs during teardown, then cancels the
        /// session and disposes the operation.
        /// </summary>
        public void Dispose()
        {
            _chatMessageLoader.Ready -= OnLoaderReady;
            _chatMessageLoader.AddedOrUpdated -= OnNewMessageEventReceived;
            _chatMessageLoader.NotReady -= OnLoaderNotReady;

            _sessionCancellationToken.Cancel();
            _singularAsyncOperation.Dispose();
        }
    }
}
