using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.Controls.Protection.StopLoss;

/// <summary>
/// Whether a guaranteed stop loss may be set for the symbol of a context.
/// </summary>
public interface IIsGuaranteedStopLossAllowedValueSource : IValueSourcePerDependency<bool>
{
}
