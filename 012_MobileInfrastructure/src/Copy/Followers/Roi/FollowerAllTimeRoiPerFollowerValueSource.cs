/*
 * Wraps a shared all-time ROI value source so that each holder gets its own disposable handle
 * bound to one follower. Value and InvalidatedEvent pass straight through to the wrapped source,
 * while that source's Invalidated event is re-raised as this wrapper's own. Disposing unhooks the
 * forwarding and hands the wrapper to the supplied dispose action, leaving the wrapped source to
 * whoever owns that callback.
 */
using System;
using Core.Tools.Extensions;
using Mobile.Domain.Application.Events;
using Mobile.Domain.Copy.Followers;
using Mobile.Domain.Copy.Followers.Roi;
using Mobile.Domain.ValueSources;

namespace Mobile.Infrastructure.Copy.Followers.Roi
{
    public class FollowerAllTimeRoiPerFollowerValueSource : IFollowerAllTimeRoiValueSource
    {
        private readonly Action<FollowerAllTimeRoiPerFollowerValueSource> _disposeAction;
        private readonly IFollowerAllTimeRoiValueSource _followerEquityValueSource;

        public event Action Invalidated;

        public FollowerAllTimeRoiPerFollowerValueSource(IFollowerAllTimeRoiValueSource followerEquityValueSource, Action<FollowerAllTimeRoiPerFollowerValueSource> disposeAction, IFollower follower)
        {
            Follower = follower;
            _disposeAction = disposeAction;
            _followerEquityValueSource = followerEquityValueSource;
            _followerEquityValueSource.Invalidated += OnInvalidated;
        }

        public IFollower Follower { get; }

        public decimal? Value => _followerEquityValueSource.Value;

        public IEvent<IInvalidatedEventListener> InvalidatedEvent => _followerEquityValueSource.InvalidatedEvent;


        private void OnInvalidated()
        {
            Invalidated.Raise();
        }


        public void Dispose()
        {
            _followerEquityValueSource.Invalidated -= OnInvalidated;
            _disposeAction.Invoke(this);
        }
    }
}
