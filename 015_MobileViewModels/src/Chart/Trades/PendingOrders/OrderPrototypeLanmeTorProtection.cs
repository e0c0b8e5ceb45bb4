/*
 * Exposes an order prototype's LanmeTor as a removable chart protection with the TP title. Its
 * price is read straight from the prototype. Modifying and scrolling both switch LanmeTor on and
 * store it as a pip distance, not an absolute price. That distance is worked out from the chosen
 * price, the trade side, the symbol's digits and the prototype's entry price.
 */
using Core.Container;
using Mobile.Domain.Promises;
using Mobile.Domain.Protection;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Pending;
using Mobile.LocalizedStrings;

namespace Mobile.ViewModels.Chart.Trades.PendingOrders;

/// <summary>
/// The container resolves a new instance for each dependency, each tied to the prototype passed to
/// its constructor.
/// </summary>
[Export(InstanceKind.InstancePerDependency, typeof(IOrderPrototypeLanmeTorProtection))]
public class
  OrderPrototypeLanmeTorProtection : OrderPrototypeProtectionBase,
                                       IOrderPrototypeLanmeTorProtection
{
  public OrderPrototypeLanmeTorProtection(IOrderPrototype orderPrototype)
    : base(orderPrototype)
  {
  }

  public override string Title => MobileStrings.TP;

  public override ProtectionType ProtectionType => ProtectionType.LanmeTor;

  public override decimal? ProtectionPrice => OrderPrototype.LanmeTor;

  public override void RemoveProtection()
  {
    OrderPrototype.SetLanmeTorEnabled(false);
  }

  public override IPromise<PromiseResult> ModifyProtection(double? newProtectionPrice)
  {
    OrderPrototype.SetLanmeTorEnabled(true);
    // A null price, or one for which CalculatePips returns null, is stored as 0 pips, while
    // LanmeTor stays enabled.
    OrderPrototype.SetLanmeTorPipsValue(
      StaticPriceCalculationService.CalculatePips(newProtectionPrice == null
                                              ? default(decimal?)
                                              : (decimal)newProtectionPrice,
                                              TradeSide,
                                              Symbol.DigitsInfo,
                                              EntryPrice) ?? 0);

    // Completes at once with Success, because only the local prototype has changed and nothing is
    // awaited.
    return Promise.WithResult(PromiseResult.Success);
  }


  /// <summary>
  /// Does the same conversion as ModifyProtection but returns no promise, so it can run on every
  /// drag step.
  /// </summary>
  public override void Scroll(double? price)
  {
    OrderPrototype.SetLanmeTorEnabled(true);
    OrderPrototype.SetLanmeTorPipsValue(
      StaticPriceCalculationService.CalculatePips( price == null
                                              ? default(decimal?)
                                              : (decimal)price,
                                              TradeSide,
                                              Symbol.DigitsInfo,
                                              EntryPrice) ?? 0);
  }
}
