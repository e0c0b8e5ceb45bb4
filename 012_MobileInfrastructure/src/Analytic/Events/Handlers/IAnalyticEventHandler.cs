using Mobile.Domain.Analytic.Events;

namespace Mobile.Infrastructure.Analytic.Events.Handlers;

/// <summary>
/// Turns one kind of analytic event into what the analytics services receive: the event's name
/// and its properties.
/// </summary>
public interface IAnalyticEventHandler
{
    /// <summary>
    /// Null for events that are not sent.
    /// </summary>
    string EventName { get; }

    /// <summary>
    /// The properties of this occurrence, read when it is sent; empty for events that are not sent.
    /// </summary>
    IReadOnlyDictionary<string, string> CreateProperties(IAnalyticEvent analyticEvent);
}
