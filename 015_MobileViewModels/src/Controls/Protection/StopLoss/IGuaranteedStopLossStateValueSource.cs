/*
 * Per-dependency value source of the guaranteed stop loss state, with SetGsl to set the flag.
 */
using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.Controls.Protection.StopLoss;

public interface IGuaranteedStopLossStateValueSource : IValueSourcePerDependency<GuaranteedStopLossState>
{
    void SetGsl(bool isGsl);
}
