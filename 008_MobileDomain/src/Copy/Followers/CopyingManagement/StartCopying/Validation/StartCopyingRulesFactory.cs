/*
 * Singleton factory that builds the fixed set of start-copy rules for one strategy provider and
 * selected account. It holds the dependencies that are the same for every caller: the
 * copying-enabled source factory, the already-copied source factory, the follower repository and
 * the detection service. It combines them with the providers and the plant-status source passed in
 * on each call. Every call returns new rule instances, so each validator owns and disposes its own
 * set.
 */
using System;
using Core.Container;
using Mobile.Domain.Copy.Followers.Account;
using Mobile.Domain.Copy.Followers.CopyingManagement.StartCopying.AccountSelector;
using Mobile.Domain.Copy.Followers.CopyingManagement.StartCopying.Validation.Rules;
using Mobile.Domain.Copy.PlantStatuses;
using Mobile.Domain.Copy.StrategyProviders;
using Mobile.Domain.ValueSources;

namespace Mobile.Domain.Copy.Followers.CopyingManagement.StartCopying.Validation
{
    [Export(InstanceKind.Single, typeof(IStartCopyingRulesFactory))]
    public class StartCopyingRulesFactory : IStartCopyingRulesFactory
    {
        private readonly IFollowerRepository _followerRepository;
        private readonly Func<ISelectedAccountProvider, ISelectedAccountCopyingEnabledValueSource> _selectedAccountCopyingEnabledValueSourceFactory;
        private readonly IStrategyAlreadyCopiedValueSourceFactory _strategyAlreadyCopiedValueSourceFactory;
        private readonly IStrategyFollowerDetectionService _strategyFollowerDetectionService;

        public StartCopyingRulesFactory(Func<ISelectedAccountProvider, ISelectedAccountCopyingEnabledValueSource> selectedAccountCopyingEnabledValueSourceFactory,
            IStrategyAlreadyCopiedValueSourceFactory strategyAlreadyCopiedValueSourceFactory,
            IFollowerRepository followerRepository,
            IStrategyFollowerDetectionService strategyFollowerDetectionService)
        {
            _selectedAccountCopyingEnabledValueSourceFactory = selectedAccountCopyingEnabledValueSourceFactory;
            _strategyAlreadyCopiedValueSourceFactory = strategyAlreadyCopiedValueSourceFactory;
            _followerRepository = followerRepository;
            _strategyFollowerDetectionService = strategyFollowerDetectionService;
        }

        /// <summary>
        /// The plant-status source is passed in rather than created so several rules share one
        /// instance; the caller creates it and must dispose it, and the rules must not.
        /// </summary>
        public IStartCopyRule[] CreateRules(IStrategyProvider strategyProvider, ISelectedAccountProvider selectedAccountProvider, IValueSource<PlantStatus?> selectedAccountPlantStatusValueSource)
        {
            // Twelve rules in this order. The validator keeps this order in ViolatedRules, so
            // reordering changes the order in which violations are reported. A rule added here
            // takes part in the CanStartCopy verdict, and it must raise Updated when its inputs
            // change, otherwise the verdict goes stale.
            return new IStartCopyRule[]
            {
                new CanCopyOnlyStartedStrategiesRule(strategyProvider),
                new CanCopyIfCopyingIsEnabledForParentAccountRule(selectedAccountProvider, _selectedAccountCopyingEnabledValueSourceFactory),
                new StrategyIsNotCopiedYetRule(strategyProvider, selectedAccountProvider, _strategyAlreadyCopiedValueSourceFactory),
                new GuestMemberBrokersCantCopyStrategiesRule(selectedAccountPlantStatusValueSource),
                new UnknownMemberBrokersCantCopyStrategiesRule(selectedAccountPlantStatusValueSource),
                new CantCopyIsolatedStrategiesOfOtherBrokersRule(strategyProvider, selectedAccountPlantStatusValueSource),
                new DemoMemberBrokerCanCopyOnlyFreeStrategiesRule(strategyProvider, selectedAccountPlantStatusValueSource),
                new AccountLeverageShouldBeEqualToStrategyProviderLeverageWarningRule(strategyProvider, selectedAccountProvider),
                new IsolatedBrokerCanCopyOnlyOwnStrategiesRule(strategyProvider, selectedAccountProvider, selectedAccountPlantStatusValueSource),
                new NettedOrSpreadBettingAccountsAreNotAllowedRule(selectedAccountProvider),
                new CopyLiveStrategyOnDemoAccountIsForbiddenRule(strategyProvider, selectedAccountProvider),
                new FollowingPendingStoppedRule(strategyProvider, selectedAccountProvider, _followerRepository, _strategyFollowerDetectionService)
            };
        }
    }
}
