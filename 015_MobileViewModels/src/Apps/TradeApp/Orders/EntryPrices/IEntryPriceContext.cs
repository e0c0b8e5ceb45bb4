using Mobile.Domain.Context;
using Mobile.Domain.Trading;
using Mobile.Domain.Trading.Protection;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.EntryPrices;

/// <summary>
/// The entry price of a pending order being edited, with the method that triggers it.
/// </summary>
public interface IEntryPriceContext : IContext<EntryPrice>
{
    OrderTriggerMethod? OrderTriggerMethod { get; set; }
}
