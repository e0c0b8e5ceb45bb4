using Core.Container;
using Mobile.Domain.Application.Configuration;
using Mobile.Infrastructure.Analytic.CustomInAppEvents.EventHandlers;

namespace Mobile.Infrastructure.Analytic.Monitors;

/// <summary>
/// Keeps the custom in-app event handlers, which report to the attribution systems (Firebase, Facebook,
/// Amplitude), alive for the app's lifetime; none is created when the build sends to none of them.
/// </summary>
[Export(InstanceKind.Singleton, typeof(IAttributionSystemsAnalyticMonitor))]
public sealed class AttributionSystemsAnalyticMonitor : IAttributionSystemsAnalyticMonitor
{
    private readonly IReadOnlyList<ICustomInAppEventHandler> _handlers;

    public AttributionSystemsAnalyticMonitor(IBuildConfiguration buildConfiguration, Func<IEnumerable<ICustomInAppEventHandler>> handlersFactory)
    {
        _handlers = buildConfiguration is { SendFirebaseAnalytics: false, SendFacebookAnalytics: false, IsAmplitudeAnalyticsEnabled: false }
            ? []
            : handlersFactory().ToList();
    }
}
