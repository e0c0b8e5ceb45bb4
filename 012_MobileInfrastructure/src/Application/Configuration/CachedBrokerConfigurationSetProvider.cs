/*
 * Loads the broker configuration set saved in local storage once, in the background, when
 * constructed, and reports readiness through the base class after the attempt; Changed fires only
 * when the loaded set differs.
 */
using Core.BrokerConfiguration;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.Threading;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Application.Ready;

namespace Mobile.Infrastructure.Application.Configuration;

[Export(typeof(ICachedBrokerConfigurationSetProvider))]
public sealed class CachedBrokerConfigurationSetProvider : ReadyStatusProviderBase, ICachedBrokerConfigurationSetProvider
{

    private readonly IBrokerConfigurationFileService _brokerConfigurationFileService;

    public event Action? Changed;

    public Dictionary<string, IBrokerConfiguration>? Set
    {
        get => _set;
        private set
        {
            // Reassigning an equal set raises nothing.
            if(BrokerConfigurationSetExtensions.AreEqual(_set, value))
                return;

            _set = value;
            Changed.Raise();
        }
    }

    private Dictionary<string, IBrokerConfiguration>? _set;

    public CachedBrokerConfigurationSetProvider(IBrokerConfigurationFileService brokerConfigurationFileService) : base(ThreadKind.MainThread)
    {
        _brokerConfigurationFileService = brokerConfigurationFileService;

        // Not awaited, so the constructor returns before loading finishes; callers wait on IsReady
        // or Changed.
        LoadCache();
    }

    private async Task LoadCache()
    {
        var (set, errors) = await _brokerConfigurationFileService.LoadFromFileAsync(PublicCancellationToken.None);
        if(errors.Count == 0)
        {
            _logger.Info($"Set is loaded from local storage");
            // Keyed by ImmutableSimplifiedName; duplicate names make ToDictionary throw, leaving
            // IsReady unset.
            Set = set.ToDictionary(c => c.ImmutableSimplifiedName);
        }
        else
        {
            _logger.Info($"Failed to load set from local storage");
        }

        // Set even after a failed load, so ready means the attempt ended, not that Set is
        // non-null.
        IsReady = true;
    }

    public void Dispose() { }

    private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(CachedBrokerConfigurationSetProvider));
}
