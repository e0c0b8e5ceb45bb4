/*
 * Exposes the followers that pass a followers filter and answers per-account questions about them.
 * Readiness comes from the wrapped follower repository through the base class. When a follower
 * changes, the filtered collection is asked to refresh that follower so it can be re-filtered.
 * Dispose detaches that handler and disposes the filtered collection before the base.
 */
using Core.Container;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.CId.Account;
using Mobile.Domain.Copy.Followers;
using Mobile.Domain.Copy.Followers.Account;
using Mobile.Domain.Repositories.Collections;
using Mobile.Domain.Repositories.Collections.Filtering;
using Mobile.Infrastructure.Copy.Followers.Filter;
using System;
using System.Linq;

namespace Mobile.Infrastructure.Repositories.Copy.Followers
{
    [Export(typeof(IVisibleFollowerRepository))]
    public class VisibleFollowerRepository : ReadyStatusWrapper, IVisibleFollowerRepository
    {
        private readonly IFilteredRepositoryItemsCollection<IFollower>
            _filteredFollowers;

        private readonly IFollowerRepository _followerRepository;
        private readonly IParentAccountCheckingService _parentAccountCheckingService;

        public VisibleFollowerRepository(
            IFollowerRepository followerRepository,
            IParentAccountCheckingService parentAccountCheckingService,
            IFilteredRepositoryItemsCollectionFactory filteredRepositoryItemsCollectionFactory,
            IFollowersFilter followersFilter) : base(followerRepository)
        {
            _followerRepository = followerRepository;
            _parentAccountCheckingService = parentAccountCheckingService;

            // The filtered view is created once over the source collection and is owned by this
            // repository, which disposes it.
            _filteredFollowers = filteredRepositoryItemsCollectionFactory.Create(
                _followerRepository.Followers,
                followersFilter);

            _followerRepository.FollowerUpdated += OnFollowerUpdated;
        }

        public IRepositoryItems<IFollower> Followers => _filteredFollowers;

        public bool HasVisibleFollower(ICIdTraderAccount account)
        {
            // Any stops at the first follower whose parent is the account, while the count below
            // always scans every visible follower.
            return _filteredFollowers.Any(follower =>
                _parentAccountCheckingService.CheckIfAccountIsParentForFollower(account, follower));
        }

        public int GetVisibleFollowersCount(ICIdTraderAccount account)
        {
            return _filteredFollowers.Count(follower =>
                _parentAccountCheckingService.CheckIfAccountIsParentForFollower(account, follower));
        }

        private void OnFollowerUpdated(IFollower obj)
        {
            // Changed followers are refreshed one at a time, so the filter is re-applied only to
            // that follower.
            _filteredFollowers.Refresh(obj);
        }

        public override void Dispose()
        {
            _followerRepository.FollowerUpdated -= OnFollowerUpdated;
            _filteredFollowers.Dispose();

            // The base wrapper is disposed last, after this class's own subscriptions are
            // released.
            base.Dispose();
        }
    }
}
