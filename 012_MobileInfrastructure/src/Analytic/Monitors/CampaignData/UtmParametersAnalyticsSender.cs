/*
 * Reads the five campaign values from storage and sends the non-empty ones through Identify. It
 * does this once in the constructor and again on every ParametersChanged event.
 */
using Core.Container;
using Mobile.Domain.Analytic;
using Mobile.ViewModels.Services.Advertising;

namespace Mobile.Infrastructure.Analytic.Monitors.CampaignData;

/// <summary>
/// Sends the campaign (utm) parameters that the app was installed or opened with as user properties,
/// now and whenever they change.
/// </summary>
[Export(InstanceKind.Singleton, typeof(IUtmParametersAnalyticsSender))]
public sealed class UtmParametersAnalyticsSender : IUtmParametersAnalyticsSender
{
    private readonly IAnalyticService _analyticService;
    private readonly IUtmParametersStorage _utmParametersStorage;

    public UtmParametersAnalyticsSender(IUtmParametersStorage utmParametersStorage, IAnalyticService analyticService)
    {
        _utmParametersStorage = utmParametersStorage;
        _analyticService = analyticService;
        _utmParametersStorage.ParametersChanged += Send;
        Send();
    }

    private void Send()
    {
        // Values that are null, empty or not strings are dropped. For example, if only source and
        // campaign are set, the identify call has two entries.
        var properties = new Dictionary<string, object>
        {
            ["utm_source"] = _utmParametersStorage.UtmSource,
            ["utm_medium"] = _utmParametersStorage.UtmMedium,
            ["utm_campaign"] = _utmParametersStorage.UtmCampaign,
            ["utm_term"] = _utmParametersStorage.UtmTerm,
            ["gclid"] = _utmParametersStorage.UtmGclid
        }.Where(pair => !string.IsNullOrEmpty(pair.Value as string)).ToDictionary(pair => pair.Key, pair => pair.Value);

        // When every value is empty, no identify event is sent at all.
        if (properties.Count > 0)
        {
            _analyticService.Identify(properties);
        }
    }
}
