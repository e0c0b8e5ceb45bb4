/*
 * Start-copy rule that returns Error when the selected account's plant status is Unknown. It reads
 * the shared status source on every Result and relays its invalidations. The rule does not own the
 * source, so Dispose only unsubscribes.
 */
using System;
using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain.Copy.PlantStatuses;
using Mobile.Domain.ValueSources;

namespace Mobile.Domain.Copy.Followers.CopyingManagement.StartCopying.Validation.Rules;

public class UnknownMemberBrokersCantCopyStrategiesRule : IStartCopyRule, IDisposable
{
    private readonly IValueSource<PlantStatus?> _selectedAccountPlantStatusValueSource;

    public UnknownMemberBrokersCantCopyStrategiesRule(IValueSource<PlantStatus?> selectedAccountPlantStatusValueSource)
    {
        _selectedAccountPlantStatusValueSource = selectedAccountPlantStatusValueSource;
        _selectedAccountPlantStatusValueSource.Invalidated += RaiseUpdated;
    }

    public event Action? Updated;

    public StartCopyRuleKind RuleKind => StartCopyRuleKind.UnknownMemberBrokersCantCopyStrategies;

    public RuleResult Result
    {
        get
        {
            // A null status means it has not been loaded yet and gives the Unknown result. This is
            // different from PlantStatus.Unknown, which gives Error.
            if (_selectedAccountPlantStatusValueSource.Value == null)
            {
                return RuleResult.Unknown;
            }

            // The negated NotIn with the single value Unknown reads as: the status is
            // PlantStatus.Unknown.
            if (!_selectedAccountPlantStatusValueSource.Value.Value.NotIn(PlantStatus.Unknown))
            {
                return RuleResult.Error;
            }

            return RuleResult.Valid;
        }
    }

    private void RaiseUpdated()
    {
        Updated.Raise();
    }

    public void Dispose()
    {
        _selectedAccountPlantStatusValueSource.Invalidated -= RaiseUpdated;
    }
}
