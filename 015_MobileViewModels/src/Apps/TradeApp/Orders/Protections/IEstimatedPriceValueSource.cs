using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.Protections;

/// <summary>
/// The price a protection (stop loss or take profit) would trigger at. Null while it is not set.
/// </summary>
public interface IEstimatedPriceValueSource : IValueSource<decimal?>
{
}
