/*
 * Exposes the persisted filter flags and raises Changed only when a new value actually differs.
 */
using System;
using Mobile.Domain.Copy.Followers.Filter;
using Core.Container;
using Mobile.Domain.TestInstrumentation;
using Core.Tools.Extensions;

namespace Mobile.Infrastructure.Copy.Followers.Filter
{
    [Export(InstanceKind.Singleton, typeof(IFollowersFilterStorage))]
    public class FollowersFilterStorage : MemoryTrackingObject, IFollowersFilterStorage
    {
        private readonly Lazy<FollowersFilterMemento> _followersFilterMementoLazy;

        public FollowersFilterStorage(Lazy<FollowersFilterMemento> followersFilterMementoLazy)
        {
            _followersFilterMementoLazy = followersFilterMementoLazy;
        }

        public FollowersFilterType FilterTypes
        {
            // The memento is created lazily on first read or write.
            get => _followersFilterMementoLazy.Value.FilterTypes;
            set
            {
                // Setting the same flags again raises no Changed, which saves listeners from
                // re-filtering for nothing.
                if (_followersFilterMementoLazy.Value.FilterTypes == value)
                    return;
                _followersFilterMementoLazy.Value.FilterTypes = value;
                Changed.Raise();
            }
        }

        public event Action Changed;
    }
}
