using System;
using Core.Container;
using Mobile.Domain.Copy.Followers;
using Mobile.Domain.Copy.StrategyProviders.History;

namespace Mobile.Infrastructure.Repositories.Copy.Loaders
{
    /// <summary>
    /// Makes a follower's deals loader (the strategy provider's loader is the one exported as ICopyDealsLoader).
    /// </summary>
    [Export(InstanceKind.Singleton, typeof(ICopyFollowerDealsLoaderFactory))]
    public sealed class CopyFollowerDealsLoaderFactory : ICopyFollowerDealsLoaderFactory
    {
        private readonly Func<IFollower, CopyFollowerDealsLoader> _create;

        public CopyFollowerDealsLoaderFactory(Func<IFollower, CopyFollowerDealsLoader> create)
        {
            _create = create;
        }

        public ICopyDealsLoader Create(IFollower follower) => _create(follower);
    }
}
