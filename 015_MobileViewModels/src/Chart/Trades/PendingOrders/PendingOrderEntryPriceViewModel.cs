/*
 * Turns the end of an entry-price drag on a live pending order into a modify command. An invalid
 * drag, or a changed one once its command completes, puts the price back through ResetEntryPrice.
 * If the price has not changed, the method returns early without sending or resetting anything.
 * Otherwise the stop loss, LanmeTor, size, expiry and slippage are copied from the order so that
 * only the entry price differs.
 */
using System;
using Mobile.Domain.Extensions;
using Mobile.Domain.Promises;
using Mobile.Domain.Protection;
using Mobile.Domain.Trading;
using Mobile.Domain.Trading.Orders;
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Chart.Trades.Positions.EntryPrice;
using Mobile.ViewModels.Orders.Factories;
using Core.Tools.Extensions;

namespace Mobile.ViewModels.Chart.Trades.PendingOrders;

public class
  PendingOrderEntryPriceViewModel : OrderEntryPriceViewModelBase
{
  private readonly IOrder _order;
  private readonly IOrderCommandFactory _orderCommandFactory;
  private readonly ITradingCommandService _tradingCommandService;

  public PendingOrderEntryPriceViewModel(IOrder order,
                                         IPanelContext panelContext,
                                         IEntryPriceValidatableValueSource entryPriceValidatableValueSource,
                                         Func<IOrder, IPanelContext, IPendingOrderDetailsViewModel>
                                           pendingOrderDetailsViewModelFactory,
                                         IOrderCommandFactory orderCommandFactory,
                                         ITradingCommandService tradingCommandService)
    : base(order, panelContext, entryPriceValidatableValueSource, pendingOrderDetailsViewModelFactory)
  {
    _order = order;
    _orderCommandFactory = orderCommandFactory;
    _tradingCommandService = tradingCommandService;
  }

  public override void TouchUp()
  {
    // An invalid position puts the line back at the order's price without sending anything.
    if (!IsValidOrder)
    {
      ResetEntryPrice();
      return;
    }

    var entryPrice = Price.ToQuote(_order.Symbol);
    // For example, dropping the line at the quote it started from returns here, with no command
    // and no reset.
    if (_order.EntryPrice == entryPrice.Value)
    {
      return;
    }

    var stopLossProtection = GetStopLossProtection();

    var lanmeTorProtection = LanmeTorProtection.FromRelativeLanmeTor(_order.LanmeTorInPips);

    // Every field except the entry price is copied from the current order, so the modification
    // changes only the entry price.
    var modifyOrderCommand = _orderCommandFactory.ModifyCommand(_order, entryPrice, _order.StopTriggerMethod,
                                                                _order.SubmittedSize, _order.ExpireDate,
                                                                stopLossProtection, lanmeTorProtection,
                                                                _order.SlippageInPips);

    // The callback ignores the result, so the line is reset after success and after failure alike.
    modifyOrderCommand.ToPromise().OnCompleted(result => { ResetEntryPrice(); });

    // Runs after the completion callback is attached, so a command that finishes quickly still
    // triggers the reset.
    _tradingCommandService.ExecuteCommandWithNotification(modifyOrderCommand);
  }

  private RelativeStopLoss GetStopLossProtection()
  {
    // Without a stop loss, null is passed to the command.
    if (!_order.StopLoss.HasValue)
    {
      return null;
    }

    // The stop-loss pips are passed as an absolute value, together with the order's trigger
    // method, trailing flag and guaranteed flag.
    return RelativeStopLoss.TryCreate(_order.StopLossInPips.ToAbsDecimal(), _order.StopLossTriggerMethod,
                                      _order.IsStopLossTrailing, _order.IsGuaranteedStopLoss);
  }
}
