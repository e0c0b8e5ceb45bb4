using Mobile.Domain.ValueSources;

namespace Mobile.Domain.Protection.StopLoss;

/// <summary>
/// What the user may do with the stop loss of a symbol on the current account.
/// </summary>
public interface IStopLossStateValueSource : IValueSourcePerDependency<StopLossState>
{
}
