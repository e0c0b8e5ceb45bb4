using System;
using Core.Container;
using Mobile.Domain.Copy.Positions;

namespace Mobile.Infrastructure.Repositories.Copy.Loaders
{
    /// <summary>
    /// Makes a follower's position loader (the strategy provider's loader is the one exported as ICopyPositionLoader).
    /// </summary>
    [Export(InstanceKind.Singleton, typeof(ICopyFollowerPositionLoaderFactory))]
    public sealed class CopyFollowerPositionLoaderFactory : ICopyFollowerPositionLoaderFactory
    {
        private readonly Func<long, string, CopyFollowerPositionLoader> _create;

        public CopyFollowerPositionLoaderFactory(Func<long, string, CopyFollowerPositionLoader> create)
        {
            _create = create;
        }

        public ICopyPositionLoader Create(long traderLogin, string plantId) => _create(traderLogin, plantId);
    }
}
