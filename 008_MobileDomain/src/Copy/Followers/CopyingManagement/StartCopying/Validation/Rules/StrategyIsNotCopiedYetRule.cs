/*
 * Start-copy rule that returns Error when the strategy is already copied from the selected
 * account. It creates its own already-copied value source through the factory, relays that
 * source's invalidations as Updated, and disposes the source itself.
 */
using System;
using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain.Copy.Followers.CopyingManagement.StartCopying.AccountSelector;
using Mobile.Domain.Copy.StrategyProviders;

namespace Mobile.Domain.Copy.Followers.CopyingManagement.StartCopying.Validation.Rules;

public class StrategyIsNotCopiedYetRule : IStartCopyRule, IDisposable
{
    private readonly IStrategyAlreadyCopiedValueSource _strategyAlreadyCopiedValueSource;

    public StrategyIsNotCopiedYetRule(IStrategyProvider strategyProvider,
        ISelectedAccountProvider selectedAccountProvider, IStrategyAlreadyCopiedValueSourceFactory strategyAlreadyCopiedValueSourceFactory)
    {
        _strategyAlreadyCopiedValueSource = strategyAlreadyCopiedValueSourceFactory.Create(strategyProvider, selectedAccountProvider);
        _strategyAlreadyCopiedValueSource.Invalidated += RaiseUpdated;
    }

    public event Action? Updated;

    public StartCopyRuleKind RuleKind => StartCopyRuleKind.StrategyIsNotCopiedYet;

    public RuleResult Result
    {
        get
        {
            // Null means the answer is not yet known, which gives Unknown.
            if (_strategyAlreadyCopiedValueSource.Value == null)
            {
                return RuleResult.Unknown;
            }

            // Only an explicit false gives Valid; true gives Error.
            if (_strategyAlreadyCopiedValueSource.Value != false)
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
        _strategyAlreadyCopiedValueSource.Invalidated -= RaiseUpdated;
        // The rule created this source, so it disposes it after unsubscribing.
        _strategyAlreadyCopiedValueSource.Dispose();
    }
}
