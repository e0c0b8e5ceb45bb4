using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.Chart.Trades.Positions.Protection;

/// <summary>
/// Whether the protection (stop loss or take profit) being edited is valid.
/// </summary>
public interface IProtectionIsValidValueSource : IValueSourcePerDependency<bool>
{
}
