/*
 * Supplies per-follower all-time ROI value sources through ServicePerEntityFactory. CreateService
 * builds the underlying FollowerAllTimeRoiValueSource with the shared ROI service and token
 * factory. CreateServiceProxy wraps it in a FollowerAllTimeRoiPerFollowerValueSource carrying the
 * follower and the dispose callback given by the base class, and GetEntityByProxy reads the
 * follower back from that wrapper.
 */
using System;
using Core.Container;
using Core.Tools.Cancellation;
using Mobile.Domain.Copy.Followers;
using Mobile.Domain.Copy.Followers.Roi;

namespace Mobile.Infrastructure.Copy.Followers.Roi
{
    [Export(typeof(IFollowerAllTimeRoiValueSourceFactory))]
    public class FollowerAllTimeRoiValueSourceFactory : ServicePerEntityFactory<IFollower, long, IFollowerAllTimeRoiValueSource, FollowerAllTimeRoiPerFollowerValueSource>, IFollowerAllTimeRoiValueSourceFactory
    {
        private readonly IFollowerRoiService _followerRoiService;
        private readonly IPrivateCancellationTokenFactory _privateCancellationTokenFactory;

        public FollowerAllTimeRoiValueSourceFactory(IFollowerRoiService followerRoiService, IPrivateCancellationTokenFactory privateCancellationTokenFactory)
        {
            _followerRoiService = followerRoiService;
            _privateCancellationTokenFactory = privateCancellationTokenFactory;
        }

        protected override IFollowerAllTimeRoiValueSource CreateService(IFollower entity)
        {
            return new FollowerAllTimeRoiValueSource(entity, _followerRoiService, _privateCancellationTokenFactory);
        }

        protected override IFollower GetEntityByProxy(FollowerAllTimeRoiPerFollowerValueSource serviceProxy) => serviceProxy.Follower;

        /// <summary>
        /// Followers are keyed by Id, so two follower objects with the same Id map to the same key.
        /// </summary>
        protected override long GetEntityKey(IFollower entity) => entity.Id;

        protected override FollowerAllTimeRoiPerFollowerValueSource CreateServiceProxy(IFollower entity, IFollowerAllTimeRoiValueSource service, Action<FollowerAllTimeRoiPerFollowerValueSource> disposeAction)
        {
            return new FollowerAllTimeRoiPerFollowerValueSource(service, disposeAction, entity);
        }
    }
}
