/*
 * Holds an order's entry price as a context and adds a settable trigger method. The trigger method
 * is a plain auto property outside the context value, so setting it raises no change.
 */
using Mobile.Domain.Context;
using Mobile.Domain.Trading;
using Mobile.Domain.Trading.Protection;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.EntryPrices;

public sealed class EntryPriceContext : Context<EntryPrice>, IEntryPriceContext
{
    public EntryPriceContext(EntryPrice value)
        : base(value)
    {
    }

    public OrderTriggerMethod? OrderTriggerMethod { get; set; }
}
