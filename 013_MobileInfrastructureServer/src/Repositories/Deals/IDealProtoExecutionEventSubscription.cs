/*
 * Delivers closing light deals through an event, with Activate and Suspend controlling the
 * subscription.
 */
using Mobile.Domain.Deals;

namespace Mobile.Infrastructure.Server.Repositories.Deals;

public interface IDealProtoExecutionEventSubscription
{
    void Activate();
    void Suspend();
    event Action<IClosingLightDeal>? Received;
}
