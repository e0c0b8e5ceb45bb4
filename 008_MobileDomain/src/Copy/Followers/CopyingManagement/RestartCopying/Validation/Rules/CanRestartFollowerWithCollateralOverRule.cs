/*
 * Restart rule that returns Error whenever the collateral calculator says the follower cannot be
 * restarted. It keeps no result of its own: Result asks the calculator on every read. The rule
 * only relays Updated from the follower and its strategy provider so that the validator re-reads
 * it.
 */
using System;
using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain.Copy.Followers.CopyingManagement.StartCopying.Validation;
using Mobile.Domain.Copy.Followers.CopyingManagement.StartCopying.Validation.Rules;

namespace Mobile.Domain.Copy.Followers.CopyingManagement.RestartCopying.Validation.Rules;

public sealed class CanRestartFollowerWithCollateralOverRule : IStartCopyRule, IDisposable
{
    private readonly IFollower _follower;
    private readonly IRestartCopyingAllowedByCollateralFlagCalculator _restartCopyingAllowedByCollateralFlagCalculator;

    public CanRestartFollowerWithCollateralOverRule(IFollower follower,
        IRestartCopyingAllowedByCollateralFlagCalculator restartCopyingAllowedByCollateralFlagCalculator)
    {
        _follower = follower;
        _restartCopyingAllowedByCollateralFlagCalculator = restartCopyingAllowedByCollateralFlagCalculator;

        _follower.Updated += RaiseUpdated;
        _follower.StrategyProvider.Updated += RaiseUpdated;
    }

    public StartCopyRuleKind RuleKind => StartCopyRuleKind.RestartFollowerWithCollateralOverIsForbidden;

    public RuleResult Result
    {
        get
        {
            // There is no Unknown state here; the calculator's answer maps directly to Error or
            // Valid.
            if (!_restartCopyingAllowedByCollateralFlagCalculator.CanRestartCopy(_follower))
            {
                return RuleResult.Error;
            }

            return RuleResult.Valid;
        }
    }

    public event Action? Updated;

    private void RaiseUpdated()
    {
        Updated.Raise();
    }

    public void Dispose()
    {
        _follower.Updated -= RaiseUpdated;
        _follower.StrategyProvider.Updated -= RaiseUpdated;
    }
}
