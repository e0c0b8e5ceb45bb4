/*
 * Wraps a shared follower equity value source and ties it to one follower: Value and
 * InvalidatedEvent pass straight through to the wrapped source, while its Invalidated event is
 * re-raised as this object's own. Dispose unhooks that forwarding and then hands this instance to
 * the supplied dispose action, which lets whoever created the wrapper release or untrack it.
 */
using System;
using Mobile.Domain.Copy.Followers;
using Mobile.Domain.Copy.Followers.Equity;
using Mobile.Domain.Application.Events;
using Mobile.Domain.ValueSources;
using Core.Tools.Extensions;

namespace Mobile.Infrastructure.Copy.Followers.Equity
{
    public class FollowerEquityPerFollowerValueSource: IFollowerEquityValueSource
    {
        private readonly Action<FollowerEquityPerFollowerValueSource> _disposeAction;

        public FollowerEquityPerFollowerValueSource(IFollower follower,
            IFollowerEquityValueSource followerEquityValueSource,
            Action<FollowerEquityPerFollowerValueSource> disposeAction)
        {
            Follower = follower;
            _followerEquityValueSource = followerEquityValueSource;
            _disposeAction = disposeAction;
            // The subscription made here must stay paired with the removal in Dispose, otherwise
            // the wrapped source keeps this wrapper alive and keeps calling it.
            _followerEquityValueSource.Invalidated += OnInvalidated;
        }

        public IFollower Follower { get; }
        
        private readonly IFollowerEquityValueSource _followerEquityValueSource;

        public decimal? Value => _followerEquityValueSource.Value;

        public IEvent<IInvalidatedEventListener> InvalidatedEvent => _followerEquityValueSource.InvalidatedEvent;

        public event Action Invalidated;

        private void OnInvalidated()
        {
            Invalidated.Raise();
        }

        public void Dispose()
        {
            _followerEquityValueSource.Invalidated -= OnInvalidated;
            // Called last, after unsubscribing, so the owner's cleanup never sees this wrapper
            // still forwarding events.
            _disposeAction(this);
        }
    }
}
