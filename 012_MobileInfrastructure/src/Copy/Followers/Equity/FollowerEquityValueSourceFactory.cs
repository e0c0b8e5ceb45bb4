/*
 * Shares one FollowerEquityValueSource among all callers asking about the same follower. The base
 * factory keys services by follower Id and builds the real source through CreateService. It hands
 * each caller a FollowerEquityPerFollowerValueSource proxy wrapping that source. Each proxy
 * carries a dispose action back to the base class, which maps the proxy to its follower through
 * GetEntityByProxy.
 */
using System;
using Core.Container;
using Core.Tools.Cancellation;
using Mobile.Domain.Copy.Followers;
using Mobile.Domain.Copy.Followers.Equity;

namespace Mobile.Infrastructure.Copy.Followers.Equity
{
    /// <summary>
    /// One shared equity source per follower id, handed out through per-caller views.
    /// </summary>
    [Export(typeof(IFollowerEquityValueSourceFactory))]
    public class FollowerEquityValueSourceFactory : ServicePerEntityFactory<IFollower, long, IFollowerEquityValueSource, FollowerEquityPerFollowerValueSource>, IFollowerEquityValueSourceFactory
    {
        private readonly IFollowerEquityProvider _followerEquityProvider;
        private readonly IPrivateCancellationTokenFactory _privateCancellationTokenFactory;

        public FollowerEquityValueSourceFactory(IFollowerEquityProvider followerEquityProvider, IPrivateCancellationTokenFactory privateCancellationTokenFactory)
        {
            _followerEquityProvider = followerEquityProvider;
            _privateCancellationTokenFactory = privateCancellationTokenFactory;
        }

        /// <summary>
        /// Builds the shared source that the proxies wrap, giving it the factory's own provider and
        /// token factory.
        /// </summary>
        protected override IFollowerEquityValueSource CreateService(IFollower entity) =>
            new FollowerEquityValueSource(entity, _followerEquityProvider, _privateCancellationTokenFactory);

        protected override IFollower GetEntityByProxy(FollowerEquityPerFollowerValueSource serviceProxy) => serviceProxy.Follower;

        /// <summary>
        /// Two follower objects with the same Id count as one entity and map to the same source.
        /// </summary>
        protected override long GetEntityKey(IFollower entity) => entity.Id;

        protected override FollowerEquityPerFollowerValueSource CreateServiceProxy(IFollower entity, IFollowerEquityValueSource service,
            Action<FollowerEquityPerFollowerValueSource> disposeAction) =>
            new FollowerEquityPerFollowerValueSource(entity, service, disposeAction);
    }
}
