using Mobile.Domain.Promises;
using Mobile.Domain.Protection;

namespace Mobile.ViewModels.Chart.Trades.Positions.Protection;

public interface IProtectionAdditionDetector
{
    void ObservePromise(IPromise<PromiseResult> tradeCommand, IPositionProtection protection, double? newProtectionPrice);
}
