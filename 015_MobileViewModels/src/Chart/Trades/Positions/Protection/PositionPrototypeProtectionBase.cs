using System;
using Core.Tools.Extensions;
using Mobile.Domain.Promises;
using Mobile.Domain.Protection;
using Mobile.Domain.Sizes;
using Mobile.Domain.Symbols;
using Mobile.Domain.Traders;
using Mobile.Domain.Trading.Positions;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Market;

namespace Mobile.ViewModels.Chart.Trades.Positions.Protection;

/// <summary>
/// A protection line of a position prototype. Moving it edits the prototype as pips from the
/// entry price; nothing is sent to the server. Dispose detaches it from the prototype.
/// </summary>
public abstract class PositionPrototypeProtectionBase : IPositionProtection
{
  protected readonly IPositionPrototype PositionPrototype;

  protected PositionPrototypeProtectionBase(IPositionPrototype positionPrototype)
  {
    PositionPrototype = positionPrototype;
    positionPrototype.Updated += RaiseUpdated;
  }

  public IPosition Position => PositionPrototype;

  public abstract string Title { get; }

  public abstract ProtectionType ProtectionType { get; }

  public abstract decimal? ProtectionPrice { get; }

  public ISymbol Symbol => PositionPrototype.Symbol;

  public TradeSide TradeSide => PositionPrototype.TradeSide;

  public Size Size => PositionPrototype.Size;

  public decimal EntryPrice => PositionPrototype.EntryPrice;

  public bool IsRemovable => true;

  public event Action Updated;

  public abstract void RemoveProtection();

  public IPromise<PromiseResult> ModifyProtection(double? newProtectionPrice)
  {
    Scroll(newProtectionPrice);
    return Promise.WithResult(PromiseResult.Success);
  }

  /// <summary>
  /// Enables the protection and stores the price as pips from the entry price; a missing price
  /// stores 0 pips.
  /// </summary>
  public void Scroll(double? price)
  {
    var pips = StaticPriceCalculationService.CalculatePips(price == null ? default(decimal?) : (decimal)price,
                                                           TradeSide,
                                                           Symbol.DigitsInfo,
                                                           EntryPrice) ?? 0;
    SetPips(pips);
  }

  protected abstract void SetPips(decimal pips);

  private void RaiseUpdated(IPosition position)
  {
    Updated.Raise();
  }

  public virtual void Dispose()
  {
    PositionPrototype.Updated -= RaiseUpdated;
  }
}
