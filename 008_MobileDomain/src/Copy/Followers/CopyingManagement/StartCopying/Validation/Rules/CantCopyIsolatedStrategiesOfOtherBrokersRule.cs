/*
 * Rule that forbids copying an Isolated strategy from an account whose plant status is Demo or
 * Full. It reads the shared plant-status value source and the strategy details, and raises Updated
 * when either one changes. On Dispose it only unsubscribes, because the plant-status source
 * belongs to its creator.
 */
using System;
using Core.Tools.Extensions;
using Mobile.Domain.Copy.PlantStatuses;
using Mobile.Domain.Copy.StrategyProviders;
using Mobile.Domain.ValueSources;

namespace Mobile.Domain.Copy.Followers.CopyingManagement.StartCopying.Validation.Rules
{
    public class CantCopyIsolatedStrategiesOfOtherBrokersRule : IStartCopyRule
    {
        private readonly IValueSource<PlantStatus?> _selectedAccountPlantStatusValueSource;
        private readonly IStrategyProvider _strategyProvider;

        public CantCopyIsolatedStrategiesOfOtherBrokersRule(IStrategyProvider strategyProvider, IValueSource<PlantStatus?> selectedAccountPlantStatusValueSource)
        {
            _strategyProvider = strategyProvider;
            _selectedAccountPlantStatusValueSource = selectedAccountPlantStatusValueSource;

            _strategyProvider.Updated += RaiseUpdated;
            _selectedAccountPlantStatusValueSource.Invalidated += RaiseUpdated;
        }

        public StartCopyRuleKind RuleKind => StartCopyRuleKind.CantCopyIsolatedStrategiesOfOtherBrokers;

        public RuleResult Result
        {
            get
            {
                // If either input is missing the rule returns Unknown, which the validator treats
                // as blocking until both are present.
                if (!_selectedAccountPlantStatusValueSource.Value.HasValue || _strategyProvider.Details is null)
                {
                    return RuleResult.Unknown;
                }

                var selectedAccountBrokerPlantStatus = _selectedAccountPlantStatusValueSource.Value.Value;
                var strategyProviderPlantStatus = _strategyProvider.Details.PlantStatus;

                // Example: a Demo account with an Isolated strategy gives Error; an Isolated or
                // Guest account, or a strategy with any other plant status, gives Valid.
                if (selectedAccountBrokerPlantStatus.In(PlantStatus.Demo, PlantStatus.Full) && strategyProviderPlantStatus == PlantStatus.Isolated)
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
