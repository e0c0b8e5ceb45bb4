/*
 * Lets a chart drag of an order prototype's entry-price line write straight into the prototype.
 * Each scroll step and the final touch-up turn a price into a quote for the prototype's symbol and
 * set it as the entry price; no command is sent and no validity check is made.
 */
using System;
using Mobile.Domain.Extensions;
using Mobile.Domain.Promises;
using Mobile.Domain.Trading;
using Mobile.Domain.Trading.Orders;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Pending;
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Chart.Trades.Positions.EntryPrice;

namespace Mobile.ViewModels.Chart.Trades.PendingOrders;
public class OrderPrototypeEntryPriceViewModel : OrderEntryPriceViewModelBase
{
    private readonly IOrderPrototype _orderPrototype; 

    public OrderPrototypeEntryPriceViewModel(IOrder order, IPanelContext panelContext,
      IEntryPriceValidatableValueSource entryPriceValidatableValueSource,
      Func<IOrder, IPanelContext, IPendingOrderDetailsViewModel> pendingOrderDetailsViewModelFactory)
      : base(order, panelContext, entryPriceValidatableValueSource, pendingOrderDetailsViewModelFactory)
    {
      // The cast throws if the order is not an IOrderPrototype, so this view model needs a
      // prototype as its order.
      _orderPrototype = (IOrderPrototype)order;
    }

    public override void TouchUp()
    {
      // Touch-up uses the base class's Price, not a passed value, and writes it once more when the
      // drag ends.
      _orderPrototype.SetEntryPrice(new Mobile.Domain.Trading.EntryPrice(Price.ToQuote(_orderPrototype.Symbol).Value));
    }

    public override void Scroll(double price)
    {
      base.Scroll(price);
      // The base class handles the scroll first; then the prototype follows each drag step at
      // once.
      _orderPrototype.SetEntryPrice(new Mobile.Domain.Trading.EntryPrice(price.ToQuote(_orderPrototype.Symbol).Value));
    }
  }
