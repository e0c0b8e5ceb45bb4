/*
 * Singleton factory that builds a new already-copied value source on each call, supplying the
 * shared follower repository and detection service itself so callers pass only the strategy and
 * account providers.
 */
using Core.Container;
using Mobile.Domain.Copy.Followers.Account;
using Mobile.Domain.Copy.Followers.CopyingManagement.StartCopying.AccountSelector;
using Mobile.Domain.Copy.StrategyProviders;

namespace Mobile.Domain.Copy.Followers.CopyingManagement.StartCopying
{
    [Export(InstanceKind.Single, typeof(IStrategyAlreadyCopiedValueSourceFactory))]
    public class StrategyAlreadyCopiedValueSourceFactory : IStrategyAlreadyCopiedValueSourceFactory
    {
        private readonly IFollowerRepository _followerRepository;
        private readonly IStrategyFollowerDetectionService _strategyFollowerDetectionService;

        public StrategyAlreadyCopiedValueSourceFactory(IFollowerRepository followerRepository, IStrategyFollowerDetectionService strategyFollowerDetectionService)
        {
            _followerRepository = followerRepository;
            _strategyFollowerDetectionService = strategyFollowerDetectionService;
        }

        public IStrategyAlreadyCopiedValueSource Create(IStrategyProvider strategyProvider, ISelectedAccountProvider selectedAccountProvider)
        {
            // Each returned source subscribes to repository and account events in its constructor,
            // so the caller owns it and must Dispose it to remove those subscriptions.
            return new StrategyAlreadyCopiedValueSource(strategyProvider, selectedAccountProvider, _followerRepository, _strategyFollowerDetectionService);
        }
    }
}
