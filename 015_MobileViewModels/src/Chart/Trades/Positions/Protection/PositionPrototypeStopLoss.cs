/*
 * Adapts the stop loss of a position prototype to the shared prototype protection base and to the
 * stop-loss protection interface. The guaranteed flag is read live from the prototype, and a new
 * instance is made for each dependency.
 */
using Core.Container;
using Mobile.Domain.Protection;
using Mobile.Domain.Protection.StopLoss;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Market;

namespace Mobile.ViewModels.Chart.Trades.Positions.Protection;

[Export(InstanceKind.InstancePerDependency, typeof(IPositionPrototypeStopLoss))]
public class PositionPrototypeStopLoss : PositionPrototypeProtectionBase, IPositionPrototypeStopLoss, IStopLossPositionProtection
{
  public PositionPrototypeStopLoss(IPositionPrototype positionPrototype)
    : base(positionPrototype)
  {
  }

  /// <summary>
  /// The title is read again on every access, so it follows the prototype's guaranteed flag.
  /// </summary>
  public override string Title => IsGuaranteed ? MobileStrings.GSL : MobileStrings.SL;

  public override ProtectionType ProtectionType => ProtectionType.StopLoss;

  public override decimal? ProtectionPrice => PositionPrototype.StopLoss;

  public bool IsGuaranteed => PositionPrototype.IsGuaranteedStopLoss;

  public override void RemoveProtection()
  {
    PositionPrototype.SetStopLossEnabled(false);
  }

  /// <summary>
  /// Enabling comes before storing the pips, so setting pips on a removed stop loss turns it back
  /// on.
  /// </summary>
  protected override void SetPips(decimal pips)
  {
    PositionPrototype.SetStopLossEnabled(true);
    PositionPrototype.SetStopLossPipsValue(pips);
  }
}
