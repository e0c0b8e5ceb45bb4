/*
 * Start-copy rule stating that an account on an isolated plant may copy only strategies from its
 * own plant. It listens to the strategy provider, the account selection and the plant-status
 * source, and relays each change as Updated. Result is recomputed on every read from their current
 * values, so the rule caches nothing.
 */
using System;
using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain.Copy.Followers.CopyingManagement.StartCopying.AccountSelector;
using Mobile.Domain.Copy.PlantStatuses;
using Mobile.Domain.Copy.StrategyProviders;
using Mobile.Domain.ValueSources;

namespace Mobile.Domain.Copy.Followers.CopyingManagement.StartCopying.Validation.Rules;

public class IsolatedBrokerCanCopyOnlyOwnStrategiesRule : IStartCopyRule, IDisposable
{
    private readonly IValueSource<PlantStatus?> _selectedAccountPlantStatusValueSource;
    private readonly ISelectedAccountProvider _selectedAccountProvider;
    private readonly IStrategyProvider _strategyProvider;

    public IsolatedBrokerCanCopyOnlyOwnStrategiesRule(
        IStrategyProvider strategyProvider,
        ISelectedAccountProvider selectedAccountProvider,
        IValueSource<PlantStatus?> selectedAccountPlantStatusValueSource)
    {
        _strategyProvider = strategyProvider;
        _selectedAccountProvider = selectedAccountProvider;
        _selectedAccountPlantStatusValueSource = selectedAccountPlantStatusValueSource;

        _strategyProvider.Updated += RaiseUpdated;
        _selectedAccountProvider.SelectedAccountChanged += RaiseUpdated;
        _selectedAccountPlantStatusValueSource.Invalidated += RaiseUpdated;
    }

    public event Action? Updated;

    public StartCopyRuleKind RuleKind => StartCopyRuleKind.IsolatedBrokerCanCopyOnlyOwnStrategies;

    public RuleResult Result
    {
        get
        {
            // A missing status or missing provider details means the answer cannot be known yet,
            // so the result is Unknown. The validator does not treat Unknown as blocking.
            if (_selectedAccountPlantStatusValueSource.Value == null || _strategyProvider.Details == null)
            {
                return RuleResult.Unknown;
            }

            string? plantId = _selectedAccountProvider.SelectedAccount?.PlantId;
            // When the status is known but no account is selected, the rule reports Error rather
            // than Unknown.
            if (plantId == null)
            {
                return RuleResult.Error;
            }

            // For example, status Isolated with account plant A and strategy plant B gives Error.
            // The same plant, or any status other than Isolated, gives Valid.
            if (_selectedAccountPlantStatusValueSource.Value.Value == PlantStatus.Isolated &&
                plantId != _strategyProvider.Details.PlantId)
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
        _strategyProvider.Updated -= RaiseUpdated;
        _selectedAccountProvider.SelectedAccountChanged -= RaiseUpdated;
        _selectedAccountPlantStatusValueSource.Invalidated -= RaiseUpdated;
    }
}
