/*
 * Rule that blocks accounts whose plant status is Demo from copying any strategy that charges a
 * fee. A fee counts when the management fee percent, the performance fee percent or the commission
 * rate is above zero. The rule listens to the strategy provider and the shared plant-status
 * source, and only unsubscribes on Dispose.
 */
using System;
using Core.Tools.Extensions;
using Mobile.Domain.Copy.PlantStatuses;
using Mobile.Domain.Copy.StrategyProviders;
using Mobile.Domain.ValueSources;

namespace Mobile.Domain.Copy.Followers.CopyingManagement.StartCopying.Validation.Rules
{
    public class DemoMemberBrokerCanCopyOnlyFreeStrategiesRule : IStartCopyRule
    {
        private readonly IValueSource<PlantStatus?> _selectedAccountPlantStatusValueSource;
        private readonly IStrategyProvider _strategyProvider;

        public DemoMemberBrokerCanCopyOnlyFreeStrategiesRule(IStrategyProvider strategyProvider, IValueSource<PlantStatus?> selectedAccountPlantStatusValueSource)
        {
            _strategyProvider = strategyProvider;
            _selectedAccountPlantStatusValueSource = selectedAccountPlantStatusValueSource;

            _strategyProvider.Updated += RaiseUpdated;
            _selectedAccountPlantStatusValueSource.Invalidated += RaiseUpdated;
        }

        public StartCopyRuleKind RuleKind => StartCopyRuleKind.DemoMemberBrokerCanCopyOnlyFreeStrategies;

        public RuleResult Result
        {
            get
            {
                if (!_selectedAccountPlantStatusValueSource.Value.HasValue || _strategyProvider.Details is null)
                {
                    return RuleResult.Unknown;
                }

                var selectedAccountPlantStatus = _selectedAccountPlantStatusValueSource.Value.Value;
                // One positive fee is enough: management 0, performance 20 and commission 0 make
                // hasAnyFees true, while all values at zero or below leave it false.
                var hasAnyFees = _strategyProvider.Details.ManagementFeePercent > 0 || _strategyProvider.Details.PerformanceFeePercent > 0 || _strategyProvider.Details.CommissionRate > 0;

                // On two bools, the non-short-circuit & gives the same result as &&, since both
                // sides are already computed.
                if (selectedAccountPlantStatus is PlantStatus.Demo & hasAnyFees)
                {
                    return RuleResult.Error;
                }

                return RuleResult.Valid;
            }
        }

        public event Action Updated;

        private void RaiseUpdated()
        {
            Updated.Raise();
        }

        public void Dispose()
        {
            _strategyProvider.Updated -= RaiseUpdated;
            _selectedAccountPlantStatusValueSource.Invalidated -= RaiseUpdated;
        }
    }
}
