using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.Controls.Protection.StopLoss;

/// <summary>
/// What the user may do with the guaranteed flag of a stop loss. None where the symbol allows no guaranteed stop loss.
/// Disabled (on and locked) on a limited-risk account, which needs it, or once the flag is pushed in as set (a position
/// whose stop loss is already guaranteed keeps it). Full access (the user's choice) otherwise. The allowance source
/// belongs to the caller and is not disposed here.
/// </summary>
[Export(InstanceKind.PerDependency, typeof(IGuaranteedStopLossStateValueSource))]
public sealed class GuaranteedStopLossStateValueSource : ValueSourcePerDependency<GuaranteedStopLossState>, IGuaranteedStopLossStateValueSource
{
    private readonly IIsGuaranteedStopLossAllowedValueSource _isGuaranteedStopLossAllowedValueSource;
    private readonly IIsLimitedRiskAccountEagerValueSource _isLimitedRiskAccountEagerValueSource;
    private bool _isGsl;

    public GuaranteedStopLossStateValueSource(IIsGuaranteedStopLossAllowedValueSource isGuaranteedStopLossAllowedValueSource,
        IIsLimitedRiskAccountEagerValueSource isLimitedRiskAccountEagerValueSource)
    {
        _isGuaranteedStopLossAllowedValueSource = isGuaranteedStopLossAllowedValueSource;
        _isLimitedRiskAccountEagerValueSource = isLimitedRiskAccountEagerValueSource;

        _isGuaranteedStopLossAllowedValueSource.Invalidated += Invalidate;
        _isLimitedRiskAccountEagerValueSource.Invalidated += Invalidate;
    }

    public void SetGsl(bool isGsl)
    {
        if (_isGsl == isGsl)
        {
            return;
        }

        _isGsl = isGsl;
        Invalidate();
    }

    protected override GuaranteedStopLossState CalculateValue()
    {
        if (!_isGuaranteedStopLossAllowedValueSource.Value)
        {
            return GuaranteedStopLossState.None;
        }

        return _isLimitedRiskAccountEagerValueSource.Value || _isGsl
            ? GuaranteedStopLossState.Disabled
            : GuaranteedStopLossState.FullAccess;
    }

    public override void Dispose()
    {
        _isGuaranteedStopLossAllowedValueSource.Invalidated -= Invalidate;
        _isLimitedRiskAccountEagerValueSource.Invalidated -= Invalidate;
        base.Dispose();
    }
}
