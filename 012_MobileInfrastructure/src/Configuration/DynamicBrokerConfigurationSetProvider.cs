/*
 * Downloads the broker settings JSON once, when the provider is built, translates it into broker
 * configurations and publishes them as a dictionary keyed by immutable simplified name. The work
 * runs as an unawaited task that catches every exception itself. A failed download or translation
 * therefore only logs a warning, and Set keeps its previous value.
 */
using Core.BrokerConfiguration;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Core.Tools.Threading.Dispatcher;
using Mobile.Connection.Http;
using Mobile.Domain.Application.Configuration;

namespace Mobile.Infrastructure.Configuration;

/// <summary>
/// The brokers' profiles published at the build's broker settings URL, keyed by immutable simplified name.
/// Empty until the first download is translated; each received set replaces the last one, on the main thread.
/// </summary>
[Export(InstanceKind.Singleton, typeof(IDynamicBrokerConfigurationSetProvider))]
public sealed class DynamicBrokerConfigurationSetProvider : IDynamicBrokerConfigurationSetProvider
{
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(DynamicBrokerConfigurationSetProvider));

    public DynamicBrokerConfigurationSetProvider(
        IBuildConfiguration buildConfiguration,
        IDownloadService downloadService,
        IDeserializeAndTranslateBrokerConfigurationJsonService translateService,
        IMainThreadDispatcher mainThreadDispatcher)
    {
        _ = LoadAsync(buildConfiguration, downloadService, translateService, mainThreadDispatcher);
    }

    public Dictionary<string, IBrokerConfiguration> Set { get; private set; } = new();

    public event Action? Changed;

    public event Action BrokerConfigurationSetReceived;

    private async Task LoadAsync(
        IBuildConfiguration buildConfiguration,
        IDownloadService downloadService,
        IDeserializeAndTranslateBrokerConfigurationJsonService translateService,
        IMainThreadDispatcher mainThreadDispatcher)
    {
        try
        {
            var json = await downloadService.DownloadPublicSettings(buildConfiguration.BrokerSettingsUrl, PublicCancellationToken.None);
            if (string.IsNullOrEmpty(json))
            {
                // An empty or null download ends the load without raising any event, so Set stays
                // empty and no handler is called.
                return;
            }

            var (configurations, warnings) = await translateService.TranslateAsync(json, isAndroid: true);
            foreach (var warning in warnings)
            {
                _logger.Info(warning);
            }

            // ToDictionary throws when two configurations share a name. The catch below then logs
            // it and no set is published.
            var set = configurations.ToDictionary(configuration => configuration.ImmutableSimplifiedName);
            // The new dictionary replaces the old one in a single assignment on the main thread,
            // and both events follow in order. A handler of either event therefore already sees
            // the new Set.
            await mainThreadDispatcher.ExecuteAsync(() =>
            {
                Set = set;
                Changed?.Invoke();
                BrokerConfigurationSetReceived?.Invoke();
            }, nameof(DynamicBrokerConfigurationSetProvider));
        }
        catch (Exception exception)
        {
            _logger.Warn(exception, "Broker settings are not available");
        }
    }
}
