using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.Chart.Trades.Positions.Protection;

/// <summary>
/// The gross profit reached at the protection price, in the deposit currency; null while it
/// cannot be computed.
/// </summary>
public interface IProtectionGrossProfitValueSource : IValueSourcePerDependency<decimal?>
{
}
