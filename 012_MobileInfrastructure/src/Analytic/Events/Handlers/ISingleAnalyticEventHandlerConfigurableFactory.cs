using Mobile.Domain.Analytic.Events;
using Mobile.Infrastructure.Analytic.Events.Handlers.InternalEvents.Properties.Providers;

namespace Mobile.Infrastructure.Analytic.Events.Handlers;

/// <summary>
/// Builds the handler of one event kind: each call adds properties and returns the same builder,
/// and Create gives the handler.
/// </summary>
public interface ISingleAnalyticEventHandlerConfigurableFactory<TEvent>
    where TEvent : IAnalyticEvent
{
    /// <summary>
    /// A property read from the event when it is sent; a null value is sent as "null".
    /// </summary>
    ISingleAnalyticEventHandlerConfigurableFactory<TEvent> WithProperty(string name, Func<TEvent, object> valueProvider);

    /// <summary>
    /// A property that is left out when its value is null.
    /// </summary>
    ISingleAnalyticEventHandlerConfigurableFactory<TEvent> WithOptionalProperty(string name, Func<TEvent, object> valueProvider);

    /// <summary>
    /// All properties of the provider, read when the event is sent.
    /// </summary>
    ISingleAnalyticEventHandlerConfigurableFactory<TEvent> WithProperties(IAnalyticEventPropertiesProvider propertiesProvider);

    IAnalyticEventHandler Create();
}
