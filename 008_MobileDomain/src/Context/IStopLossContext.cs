/*
 * Stop-loss settings built on the shared protection context. Trailing, guaranteed and trigger
 * method options each come with a change event, and CreateProtection builds the resulting stop
 * loss.
 */
using System;
using Mobile.Domain.Protection;
using Mobile.Domain.Trading.Protection;

namespace Mobile.Domain.Context
{
    public interface IStopLossContext : IProtectionContext
    {
        bool IsTrailing { get; set; }
        OrderTriggerMethod TriggerMethod { get; set; }
        bool IsGuaranteed { get; set; }

        event Action IsTrailingChanged;
        event Action TriggerMethodChanged;
        event Action IsGuaranteedChanged;

        IStopLoss CreateProtection();
    }
}
