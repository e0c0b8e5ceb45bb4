/*
 * Declares a detector that is handed a trade command's promise, together with the protection and
 * its new price, which may be null, to observe.
 */
using Core.Container;
using Mobile.Domain.Analytic;
using Mobile.Domain.Analytic.Events;
using Mobile.Domain.Protection.StopLoss;
using Mobile.Domain.Protection.LanmeTor;
using Mobile.Domain.Promises;
using Mobile.Domain.Protection;

namespace Mobile.ViewModels.Chart.Trades.Positions.Protection;

public interface IProtectionAdditionDetector
{
    void ObservePromise(IPromise<PromiseResult> tradeCommand, IPositionProtection protection, double? newProtectionPrice);
}
