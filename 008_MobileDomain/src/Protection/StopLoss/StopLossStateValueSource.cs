/*
 * Derives a symbol's stop-loss state from whether the account is limited-risk and whether the
 * symbol allows guaranteed stop loss. It calls Invalidate whenever either input signals a change.
 * The constructor subscribes both handlers and Dispose removes them, so the symbol and the account
 * source stop referencing this per-dependency instance.
 */
using Core.Container;
using Mobile.Domain.Symbols;
using Mobile.Domain.ValueSources;

namespace Mobile.Domain.Protection.StopLoss;

[Export(InstanceKind.PerDependency, As = typeof(IStopLossStateValueSource))]
public class StopLossStateValueSource : ValueSourcePerDependency<StopLossState>, IStopLossStateValueSource
{
    private readonly IIsLimitedRiskAccountEagerValueSource _isLimitedRiskAccountEagerValueSource;
    private readonly ISymbol _symbolModel;

    public StopLossStateValueSource(
        ISymbol symbolModel,
        IIsLimitedRiskAccountEagerValueSource isLimitedRiskAccountEagerValueSource)
    {
        _symbolModel = symbolModel;
        _isLimitedRiskAccountEagerValueSource = isLimitedRiskAccountEagerValueSource;

        _symbolModel.IsGuaranteedStopLossAllowedChanged += Invalidate;
        _isLimitedRiskAccountEagerValueSource.Invalidated += Invalidate;
    }

    protected override StopLossState CalculateValue()
    {
        var isGuaranteedStopLossAllowed = _symbolModel.IsGuaranteedStopLossAllowed;

        // An account that is not limited-risk gets FullAccess whatever the guaranteed-stop flag
        // says.
        if (_isLimitedRiskAccountEagerValueSource.Value == false)
        {
            return StopLossState.FullAccess;
        }

        // For a limited-risk account, an explicit false gives None, and any other flag value gives
        // Disabled.
        return isGuaranteedStopLossAllowed == false ? StopLossState.None : StopLossState.Disabled;
    }

    public override void Dispose()
    {
        _symbolModel.IsGuaranteedStopLossAllowedChanged -= Invalidate;
        _isLimitedRiskAccountEagerValueSource.Invalidated -= Invalidate;

        base.Dispose();
    }
}
