/*
 * Keeps an in-memory list of followers and exposes only the followers that the account
 * availability provider accepts. A full load from the loading service fills the list, and the
 * service's created, deleted and updated events keep it current afterwards. The load runs through
 * a singular async operation that starts at construction and restarts each time the loading
 * service becomes ready. When the service stops being ready, the repository marks itself not ready
 * and cancels any load in progress. Dispose detaches every handler and listener, then disposes the
 * operation and the filtered view.
 */
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Core.Tools.Disposables;
using Core.Tools.Extensions;
using Core.Tools.Threading.Asserts;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Async;
using Mobile.Domain.Copy;
using Mobile.Domain.Copy.Followers;
using Mobile.Domain.Copy.Followers.Account;
using Mobile.Domain.Repositories.Collections;
using Mobile.Domain.Repositories.Collections.Filtering;
using Mobile.ViewModels.Apps.CopyApp.Copying;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Mobile.Infrastructure.Repositories.Copy.Followers
{
    [Export(typeof(IFollowerRepository))]
    public partial class FollowerRepository : ReadyStatusProviderBase, IFollowerRepository, IRepositoryItemsChangedEventListener, IDisposable
    {
        private readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(FollowerRepository));
        private readonly ICopyAvailableRequestsStatusService _availableRequestsStatusService;
        private readonly ICopyAccountsRepository _copyAccountsRepository;
        /// <summary>
        /// Updatable filtered view over _items that Followers exposes. A follower rejected by
        /// FilterFollowers stays in _items but is hidden from consumers.
        /// </summary>
        private readonly IFilteredRepositoryItemsCollection<IFollower> _filteredFollowers;
        private readonly IFollowerAccountAvailabilityProvider _followerAccountAvailabilityProvider;
        private readonly IFollowerParentAccountParametersInitService _followerParentAccountParametersInitService;
        private readonly IFollowersLoadingService _followersLoadingService;
        /// <summary>
        /// Wraps SendRequestIfPossible. It is started here and on readiness, and cancelled when
        /// readiness is lost.
        /// </summary>
        private readonly ISingularAsyncOperation _requestOperation;
        private readonly RepositoryItemsCollection<IFollower> _items = new RepositoryItemsCollection<IFollower>();

        public FollowerRepository(ICopyAccountsRepository copyAccountsRepository, IFollowersLoadingService followersLoadingService, ISingularAsyncOperationFactory singularAsyncOperationFactory, ICopyAvailableRequestsStatusService availableRequestsStatusService, IFollowerParentAccountParametersInitService followerParentAccountParametersInitService, IFilteredRepositoryItemsCollectionFactory filteredRepositoryItemsCollectionFactory, IFollowerAccountAvailabilityProvider followerAccountAvailabilityProvider)
        {
            _copyAccountsRepository = copyAccountsRepository;
            _followersLoadingService = followersLoadingService;
            _availableRequestsStatusService = availableRequestsStatusService;
            _followerParentAccountParametersInitService = followerParentAccountParametersInitService;
            _followerAccountAvailabilityProvider = followerAccountAvailabilityProvider;

            _filteredFollowers = filteredRepositoryItemsCollectionFactory.CreateUpdatable(_items, new RepositoryItemsRelayFilter<IFollower>(FilterFollowers));
            // The listener is removed again in Dispose, so the repository must be disposed to stop
            // receiving account change notifications.
            _copyAccountsRepository.Accounts.ChangedEvent.AddListener(this, true);
            _followersLoadingService.IsReadyChanged += OnFollowersLoadingServiceIsReadyChanged;
            _followersLoadingService.FollowerCreated += OnFollowerCreated;
            _followersLoadingService.FollowerDeleted += OnFollowerDeleted;
            _followersLoadingService.FollowerUpdated += OnFollowerUpdated;

            _requestOperation = singularAsyncOperationFactory.Create(nameof(FollowerRepository), SendRequestIfPossible);
            // The first start may happen before the loading service is ready. In that case
            // SendRequestIfPossible returns at once, and the IsReadyChanged handler starts the
            // load later.
            _requestOperation.Start(null);
        }

        public IRepositoryItems<IFollower> Followers => _filteredFollowers;

        public event Action<IFollower> FollowerUpdated;

        /// <summary>
        /// Searches the filtered view, not _items, so a known follower that fails the filter gives
        /// null. The task is already completed when returned, and the call must come from the main
        /// thread.
        /// </summary>
        public Task<IFollower> TryGetAsync(long id)
        {
            ThreadAssert.IsMain();
            return Task.FromResult(Followers.FirstOrDefault(f => f.Id == id));
        }

        private bool FilterFollowers(IFollower follower) => _followerAccountAvailabilityProvider.IsFollowerAvailableForOAuthBuild(follower);

        /// <summary>
        /// Losing readiness sets IsReady to false before cancelling, so consumers see the change
        /// even if a load was midway. Regaining readiness starts a fresh full load.
        /// </summary>
        private void OnFollowersLoadingServiceIsReadyChanged()
        {
            if (!_followersLoadingService.IsReady)
            {
                IsReady = false;
                _requestOperation.Cancel();
                return;
            }

            _requestOperation.Start(null);
        }

        /// <summary>
        /// A created event for an Id already in the list is ignored, so repeated notifications do
        /// not add duplicates.
        /// </summary>
        private void OnFollowerCreated(IFollower follower)
        {
            var existingFollower = _items.SingleOrDefault(f => f.Id == follower.Id);
            if (existingFollower == null)
            {
                _items.Add(follower);
            }
        }

        private void OnFollowerDeleted(long followerId)
        {
            var follower = _items.SingleOrDefault(f => f.Id == followerId);

            if (follower != null)
                _items.Remove(follower);
        }

        /// <summary>
        /// A known follower is updated in place, so references that consumers already hold stay
        /// current, and FollowerUpdated carries that existing instance. An unknown Id is added like
        /// a creation, without raising FollowerUpdated.
        /// </summary>
        private void OnFollowerUpdated(IFollower follower)
        {
            var f = _items.SingleOrDefault(it => it.Id == follower.Id);

            if (f is { })
            {
                f.Update(follower);

                FollowerUpdated.Raise(f);
            }
            else
            {
                _items.Add(follower);
            }
        }

        /// <summary>
        /// Does nothing unless the loading service is ready, so an early start from the constructor
        /// is harmless.
        /// </summary>
        private async Task SendRequestIfPossible(IPublicCancellationToken cancellationToken)
        {
            if (!_followersLoadingService.IsReady)
                return;

            try
            {
                var models = await _followersLoadingService.LoadFollowers(cancellationToken);
                // A null result keeps the previous items and the current IsReady value.
                if (models == null)
                {
                    return;
                }

                // Clearing before AddRange makes the server result replace the whole list. Items
                // added by earlier created or updated events are dropped unless they are in the
                // result.
                _items.Clear();
                _items.AddRange(models);

                // Ready is reported only after the list is filled, and the request status service
                // is told afterwards.
                IsReady = true;
                _availableRequestsStatusService.SetFollowersLoaded();
            }
            catch (ArgumentOutOfRangeException e)
            {
                _logger.Error(e, "CTXM-16180 ArgumentOutOfRangeException");
            }
        }

        public void Dispose()
        {
            _followersLoadingService.IsReadyChanged -= OnFollowersLoadingServiceIsReadyChanged;
            _followersLoadingService.FollowerCreated -= OnFollowerCreated;
            _followersLoadingService.FollowerDeleted -= OnFollowerDeleted;
            _followersLoadingService.FollowerUpdated -= OnFollowerUpdated;
            _copyAccountsRepository.Accounts.ChangedEvent.RemoveListener(this);
            _requestOperation.Dispose();
            _filteredFollowers.Dispose();
        }
    }
}
