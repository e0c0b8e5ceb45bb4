/*
 * Picks the handler that names and describes a given analytic event.
 */
using Mobile.Domain.Analytic.Events;

namespace Mobile.Infrastructure.Analytic.Events.Handlers;

public interface IAnalyticEventHandlersFactory
{
    IAnalyticEventHandler Create(IAnalyticEvent analyticEvent);
}
