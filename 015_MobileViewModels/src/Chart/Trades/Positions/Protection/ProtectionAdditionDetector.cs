using Core.Container;
using Mobile.Domain.Analytic;
using Mobile.Domain.Analytic.Events;
using Mobile.Domain.Promises;
using Mobile.Domain.Protection;
using Mobile.Domain.Protection.StopLoss;
using Mobile.Domain.Protection.LanmeTor;

namespace Mobile.ViewModels.Chart.Trades.Positions.Protection;

[Export(InstanceKind.PerLifetimeScope, typeof(IProtectionAdditionDetector))]
public class ProtectionAdditionDetector : IProtectionAdditionDetector
{
    private readonly IAnalyticService _analyticService;

    public ProtectionAdditionDetector(IAnalyticService analyticService)
    {
        _analyticService = analyticService;
    }

    /// <summary>
    /// Tracks only a command that adds a protection the position lacks. The event is sent only
    /// after the promise succeeds, so a failed command reports nothing. Changing or removing an
    /// existing protection is never reported.
    /// </summary>
    public void ObservePromise(IPromise<PromiseResult> tradeCommand, IPositionProtection protection, double? newProtectionPrice)
    {
        if (!IsAddingProtectionCommand(protection, newProtectionPrice))
        {
            return;
        }

        tradeCommand.OnSuccess(_ => { SendProtectionAddedEventToSegment(protection); });
    }

    private static bool IsAddingProtectionCommand(IPositionProtection protection, double? newProtectionPrice)
    {
        // Every type other than StopLoss is checked against LanmeTor. A null new price means
        // removal, which never counts as an addition.
        if (protection.ProtectionType == ProtectionType.StopLoss)
        {
            return (!protection.Position.StopLoss.HasValue) && newProtectionPrice.HasValue;
        }

        return (!protection.Position.LanmeTor.HasValue) && newProtectionPrice.HasValue;
    }

    private void SendProtectionAddedEventToSegment(IPositionProtection protection)
    {
        // The StopLoss and LanmeTor flags are read when the success callback runs, not when the
        // command was issued.
        _analyticService.Track(
          new ProtectionAddedEvent(
            "chart",
            protection.TradeSide,
            protection.Position.StopLoss.HasValue,
            protection.Position.LanmeTor.HasValue));
    }
}
