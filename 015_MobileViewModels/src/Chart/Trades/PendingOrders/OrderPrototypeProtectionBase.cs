/*
 * Shared base for chart protections that belong to an order prototype. It passes through the
 * prototype's symbol, side, submitted size and entry price, and raises its own Updated whenever
 * the prototype raises Updated. Subclasses supply the title, type and price, and decide how
 * removal, modification and scrolling write back into the prototype.
 */
using System;
using Core.Tools.Extensions;
using Mobile.Domain.Promises;
using Mobile.Domain.Protection;
using Mobile.Domain.Symbols;
using Mobile.Domain.Traders;
using Mobile.Domain.Sizes;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Pending;

namespace Mobile.ViewModels.Chart.Trades.PendingOrders;

public abstract class OrderPrototypeProtectionBase : IProtection
{
  protected readonly IOrderPrototype OrderPrototype;

  protected OrderPrototypeProtectionBase(IOrderPrototype orderPrototype)
  {
    OrderPrototype = orderPrototype;
    // This subscription keeps the object reachable from the prototype until Dispose removes it.
    orderPrototype.Updated += RaiseUpdated;
  }

  public abstract string Title { get; }

  public abstract ProtectionType ProtectionType { get; }

  public abstract decimal? ProtectionPrice { get; }

  public ISymbol Symbol => OrderPrototype.Symbol;

  public TradeSide TradeSide => OrderPrototype.TradeSide;

  public Size Size => OrderPrototype.SubmittedSize;

  public decimal EntryPrice => OrderPrototype.EntryPrice;

  public abstract void Scroll(double? price);

  /// <summary>
  /// Always true, since a prototype's protection can be switched off through RemoveProtection.
  /// </summary>
  public bool IsRemovable => true;

  public abstract void RemoveProtection();
  public abstract IPromise<PromiseResult> ModifyProtection(double? newProtectionPrice);

  public event Action Updated;

  private void RaiseUpdated()
  {
    Updated.Raise();
  }

  public virtual void Dispose()
  {
    // Must match the subscription made in the constructor; without it, disposed protections would
    // keep raising Updated.
    OrderPrototype.Updated -= RaiseUpdated;
  }
}
