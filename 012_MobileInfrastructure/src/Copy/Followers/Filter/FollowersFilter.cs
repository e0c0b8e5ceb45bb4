/*
 * Decides whether a follower appears in the followers list by mapping its status to one of the
 * filter flags in the filter storage and testing that flag. The storage's Changed event is relayed
 * as this object's Changed, so listeners can re-filter when the selected flags change.
 */
using System;
using Mobile.Domain.Copy.Followers;
using Mobile.Domain.Copy.Followers.Filter;
using Mobile.Domain.Copy.StrategyProviders;
using Mobile.Domain.TestInstrumentation;
using Mobile.Domain.Repositories.Collections.Filtering;
using Core.Container;
using Core.Tools.Extensions;

namespace Mobile.Infrastructure.Copy.Followers.Filter
{
    [Export(InstanceKind.Singleton, typeof(IFollowersFilter))]
    public class FollowersFilter : MemoryTrackingObject, IFollowersFilter
    {
        private readonly IFollowersFilterStorage _followersFilterStorage;

        public FollowersFilter(IFollowersFilterStorage followersFilterStorage)
        {
            _followersFilterStorage = followersFilterStorage;
            _followersFilterStorage.Changed += RaiseChanged;
        }

        /// <summary>
        /// Returns false for any status or provider status not listed, so unknown values are always
        /// hidden.
        /// </summary>
        public bool MatchesTheFilter(IFollower follower)
        {
            switch (follower.FollowerStatus)
            {
                case FollowerStatus.FollowingActive:
                    return _followersFilterStorage.FilterTypes.HasFlag(FollowersFilterType.Active);
                case FollowerStatus.StoppedFollowing:
                    return _followersFilterStorage.FilterTypes.HasFlag(FollowersFilterType.Stopped);
                // A paused follower counts as Paused while its strategy provider is active or
                // paused, but as Stopped once the provider is closed. With flags Active|Paused, a
                // paused follower of a closed provider therefore does not match.
                case FollowerStatus.FollowingAndCopyOperationsPaused:
                case FollowerStatus.FollowingAndOpeningPositionsPaused:
                    switch (follower.StrategyProvider.Status)
                    {
                        case StrategyProviderStatus.Active:
                        case StrategyProviderStatus.Paused:
                            return _followersFilterStorage.FilterTypes.HasFlag(FollowersFilterType.Paused);
                        case StrategyProviderStatus.Closed:
                            return _followersFilterStorage.FilterTypes.HasFlag(FollowersFilterType.Stopped);
                        default:
                            return false;
                    }
                // Having copy operations stopped while still following is grouped with Paused, not
                // with Stopped.
                case FollowerStatus.FollowingAndCopyOperationsStopped:
                    return _followersFilterStorage.FilterTypes.HasFlag(FollowersFilterType.Paused);
                default:
                    return false;
            }
        }

        public event Action Changed;

        private void RaiseChanged()
        {
            Changed.Raise();
        }

        public void Dispose()
        {
            _followersFilterStorage.Changed -= RaiseChanged;
        }
    }
}
