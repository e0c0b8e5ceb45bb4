/*
 * Exposes an order prototype's stop loss as a removable chart protection with the SL title. It
 * reads its price and guaranteed flag straight from the prototype. Modifying and scrolling both
 * enable the stop loss and store it as a pip distance, not an absolute price. That distance is
 * worked out from the chosen price, the trade side, the symbol's digits and the prototype's entry
 * price.
 */
using Core.Container;
using Mobile.Domain.Promises;
using Mobile.Domain.Protection;
using Mobile.Domain.Trading.Orders;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Pending;
using Mobile.LocalizedStrings;

namespace Mobile.ViewModels.Chart.Trades.PendingOrders;

/// <summary>
/// The container resolves a new instance for each dependency, so each one is bound only to the
/// prototype it receives.
/// </summary>
[Export(InstanceKind.InstancePerDependency, typeof(IOrderPrototypeStopLossProtection))]
public class
  OrderPrototypeStopLossProtection : OrderPrototypeProtectionBase,
                                     IOrderPrototypeStopLossProtection
{
  public OrderPrototypeStopLossProtection(IOrderPrototype orderPrototype)
    : base(orderPrototype)
  {
  }

  public override string Title => MobileStrings.SL;

  public override ProtectionType ProtectionType => ProtectionType.StopLoss;

  public override decimal? ProtectionPrice => OrderPrototype.StopLoss;

  public override void RemoveProtection()
  {
    OrderPrototype.SetStopLossEnabled(false);
  }

  public override IPromise<PromiseResult> ModifyProtection(double? newProtectionPrice)
  {
    OrderPrototype.SetStopLossEnabled(true);
    // The stop loss is enabled before its pips are set. A null price, or a null result from
    // CalculatePips, is stored as 0 pips while the stop loss stays enabled.
    OrderPrototype.SetStopLossPipsValue(
      StaticPriceCalculationService.CalculatePips( newProtectionPrice == null
                                              ? default(decimal?)
                                              : (decimal)newProtectionPrice,
                                              TradeSide,
                                              Symbol.DigitsInfo,
                                              EntryPrice) ?? 0);

    // Succeeds immediately, because only the in-memory prototype is changed here.
    return Promise.WithResult(PromiseResult.Success);
  }


  /// <summary>
  /// Same conversion as ModifyProtection without a promise, for live updates while the line is
  /// dragged.
  /// </summary>
  public override void Scroll(double? price)
  {
    OrderPrototype.SetStopLossEnabled(true);
    OrderPrototype.SetStopLossPipsValue(
      StaticPriceCalculationService.CalculatePips( price == null
                                              ? default(decimal?)
                                              : (decimal)price,
                                              TradeSide,
                                              Symbol.DigitsInfo,
                                              EntryPrice) ?? 0);
  }

  /// <summary>
  /// Read straight from the prototype; this class never changes it.
  /// </summary>
  public bool IsGuaranteed => OrderPrototype.IsGuaranteedStopLoss;
}
