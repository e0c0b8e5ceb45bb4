/*
 * Stop loss settings: trailing and guaranteed flags and an order trigger method.
 */
using Mobile.Domain.Trading.Protection;

namespace Mobile.Domain.Protection
{
    public interface IStopLoss
    {
        bool IsTrailing { get; }
        bool IsGuaranteed { get; }
        OrderTriggerMethod TriggerMethod { get; }
    }
}
