using Mobile.Domain.Analytic.Events;

namespace Mobile.Infrastructure.Analytic.Events.Handlers;

/// <summary>
/// The handler of an event kind nothing is sent for: no name, no properties.
/// </summary>
public sealed class DummyAnalyticEventHandler : IAnalyticEventHandler
{
    private static readonly IReadOnlyDictionary<string, string> NoProperties = new Dictionary<string, string>();

    public string EventName => null;

    public IReadOnlyDictionary<string, string> CreateProperties(IAnalyticEvent analyticEvent) => NoProperties;
}
