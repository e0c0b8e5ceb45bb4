/*
 * Builds the fixed list of eleven rules that are checked before restarting a follower's copying.
 * The status-dependent rules all receive the one plant-status source passed in by the caller. Most
 * rules read the follower's strategy provider and the selected account provider. The last two also
 * use the collateral calculator, the follower repository and the follower detection service held
 * by this factory. A new array is created on each call, and CanRestartCopyValidator subscribes to
 * these rules and later disposes them.
 */
using Core.Container;
using Mobile.Domain.Copy.Followers.Account;
using Mobile.Domain.Copy.Followers.CopyingManagement.RestartCopying.Validation.Rules;
using Mobile.Domain.Copy.Followers.CopyingManagement.StartCopying.AccountSelector;
using Mobile.Domain.Copy.Followers.CopyingManagement.StartCopying.Validation.Rules;
using Mobile.Domain.Copy.PlantStatuses;
using Mobile.Domain.ValueSources;

namespace Mobile.Domain.Copy.Followers.CopyingManagement.RestartCopying.Validation;

[Export(typeof(IRestartCopyingRulesFactory))]
public class RestartCopyingRulesFactory : IRestartCopyingRulesFactory
{
    private readonly IFollowerRepository _followerRepository;
    private readonly IRestartCopyingAllowedByCollateralFlagCalculator _restartCopyingAllowedByCollateralFlagCalculator;
    private readonly IStrategyFollowerDetectionService _strategyFollowerDetectionService;

    public RestartCopyingRulesFactory(
        IRestartCopyingAllowedByCollateralFlagCalculator restartCopyingAllowedByCollateralFlagCalculator,
        IFollowerRepository followerRepository,
        IStrategyFollowerDetectionService strategyFollowerDetectionService)
    {
        _restartCopyingAllowedByCollateralFlagCalculator = restartCopyingAllowedByCollateralFlagCalculator;
        _followerRepository = followerRepository;
        _strategyFollowerDetectionService = strategyFollowerDetectionService;
    }

    public IStartCopyRule[] CreateRules(
        IFollower follower,
        ISelectedAccountProvider selectedAccountProvider,
        IValueSource<PlantStatus?> selectedAccountPlantStatusValueSource)
    {
        // Every strategy-related rule is bound to this follower's strategy provider.
        var strategyProvider = follower.StrategyProvider;
        // The array order becomes the order in which the validator reports violated rules.
        return new IStartCopyRule[]
        {
            new CanCopyOnlyStartedStrategiesRule(strategyProvider),
            new GuestMemberBrokersCantCopyStrategiesRule(selectedAccountPlantStatusValueSource),
            new UnknownMemberBrokersCantCopyStrategiesRule(selectedAccountPlantStatusValueSource),
            new CantCopyIsolatedStrategiesOfOtherBrokersRule(strategyProvider, selectedAccountPlantStatusValueSource),
            new DemoMemberBrokerCanCopyOnlyFreeStrategiesRule(strategyProvider, selectedAccountPlantStatusValueSource),
            new AccountLeverageShouldBeEqualToStrategyProviderLeverageWarningRule(strategyProvider, selectedAccountProvider),
            new IsolatedBrokerCanCopyOnlyOwnStrategiesRule(strategyProvider, selectedAccountProvider, selectedAccountPlantStatusValueSource),
            new NettedOrSpreadBettingAccountsAreNotAllowedRule(selectedAccountProvider),
            new CopyLiveStrategyOnDemoAccountIsForbiddenRule(strategyProvider, selectedAccountProvider),
            new CanRestartFollowerWithCollateralOverRule(follower, _restartCopyingAllowedByCollateralFlagCalculator),
            new FollowingPendingStoppedRule(strategyProvider, selectedAccountProvider, _followerRepository, _strategyFollowerDetectionService)
        };
    }
}
