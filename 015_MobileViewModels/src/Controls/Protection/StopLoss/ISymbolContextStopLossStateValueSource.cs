using Mobile.Domain.Protection.StopLoss;
using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.Controls.Protection.StopLoss;

/// <summary>
/// The stop loss state (none, disabled, full access) for the symbol of a context.
/// </summary>
public interface ISymbolContextStopLossStateValueSource : IValueSourcePerDependency<StopLossState>
{
}
