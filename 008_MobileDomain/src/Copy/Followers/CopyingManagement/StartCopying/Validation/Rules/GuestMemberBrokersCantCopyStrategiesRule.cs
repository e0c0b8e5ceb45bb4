/*
 * Rule that blocks copying when the selected account's plant status is Guest. It uses only the
 * shared plant-status value source and raises Updated whenever that source is invalidated.
 */
using System;
using Core.Tools.Extensions;
using Mobile.Domain.Copy.PlantStatuses;
using Mobile.Domain.ValueSources;

namespace Mobile.Domain.Copy.Followers.CopyingManagement.StartCopying.Validation.Rules
{
    public class GuestMemberBrokersCantCopyStrategiesRule : IStartCopyRule
    {
        private readonly IValueSource<PlantStatus?> _selectedAccountPlantStatusValueSource;

        public GuestMemberBrokersCantCopyStrategiesRule(IValueSource<PlantStatus?> selectedAccountPlantStatusValueSource)
        {
            _selectedAccountPlantStatusValueSource = selectedAccountPlantStatusValueSource;

            _selectedAccountPlantStatusValueSource.Invalidated += RaiseUpdated;
        }

        public StartCopyRuleKind RuleKind => StartCopyRuleKind.GuestMemberBrokersCantCopyStrategies;

        public RuleResult Result
        {
            get
            {
                // A null plant status gives Unknown, which the validator treats as blocking.
                if (!_selectedAccountPlantStatusValueSource.Value.HasValue)
                {
                    return RuleResult.Unknown;
                }

                // NotIn with a single value works as a plain inequality: Guest gives Error and any
                // other status gives Valid.
                return _selectedAccountPlantStatusValueSource.Value.Value.NotIn(PlantStatus.Guest) ? RuleResult.Valid : RuleResult.Error;
            }
        }

        public event Action Updated;

        private void RaiseUpdated()
        {
            Updated.Raise();
        }

        public void Dispose()
        {
            // The rule only unsubscribes, because several rules share the plant-status source and
            // its creator disposes it.
            _selectedAccountPlantStatusValueSource.Invalidated -= RaiseUpdated;
        }
    }
}
