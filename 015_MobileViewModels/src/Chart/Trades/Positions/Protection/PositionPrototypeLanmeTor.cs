/*
 * Adapts the LanmeTor setting of a position prototype to the shared prototype protection base. The
 * price is read from the prototype, removing the protection turns the setting off, and a new
 * instance is made for each dependency.
 */
using Core.Container;
using Mobile.Domain.Protection;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Market;

namespace Mobile.ViewModels.Chart.Trades.Positions.Protection;

[Export(InstanceKind.InstancePerDependency, typeof(IPositionPrototypeLanmeTor))]
public class PositionPrototypeLanmeTor : PositionPrototypeProtectionBase, IPositionPrototypeLanmeTor
{
  public PositionPrototypeLanmeTor(IPositionPrototype positionPrototype)
    : base(positionPrototype)
  {
  }

  public override string Title => MobileStrings.TP;

  public override ProtectionType ProtectionType => ProtectionType.LanmeTor;

  public override decimal? ProtectionPrice => PositionPrototype.LanmeTor;

  public override void RemoveProtection()
  {
    PositionPrototype.SetLanmeTorEnabled(false);
  }

  /// <summary>
  /// Setting pips always turns the protection back on first, so a removed LanmeTor returns as soon
  /// as pips are set.
  /// </summary>
  protected override void SetPips(decimal pips)
  {
    PositionPrototype.SetLanmeTorEnabled(true);
    PositionPrototype.SetLanmeTorPipsValue(pips);
  }
}
