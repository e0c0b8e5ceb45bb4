/*
 * Keeps the dynamic broker configuration set, a dictionary keyed by each configuration's
 * ImmutableSimplifiedName, which is downloaded from the build's broker settings URL. An update run
 * starts at construction, when the trading account info raises its updated event, and when the
 * network state changes. Start lets one run proceed at a time, and a run downloads only if no
 * successful download has happened within the last day. A successful run stores the raw JSON,
 * records the time and replaces Set, while translation errors or any exception set it to null.
 * Assigning Set raises Changed, and also BrokerConfigurationSetReceived when it goes from null to
 * a value.
 */
using Core.BrokerConfiguration;
using Core.Container;
using Core.Tools.Application.Configuration;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Mobile.Connection.Http;
using Mobile.Domain.Account;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Listeners;
using Mobile.Domain.Network;
using Mobile.Domain.Time;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Mobile.Infrastructure.Application.Configuration
{

  [Export(InstanceKind.SingleInstance, typeof(IDynamicBrokerConfigurationSetProvider))]
  public sealed class DynamicBrokerConfigurationSetProvider
    : IDynamicBrokerConfigurationSetProvider, IUpdatedEventListener, IDisposable
  {
    public DynamicBrokerConfigurationSetProvider(
      ILocalTimeService localTimeService,
      IDeserializeAndTranslateBrokerConfigurationJsonService deserializeAndTranslateBrokerConfigurationJsonService,
      IBuildConfiguration buildConfiguration,
      IBrokerConfigurationFileService brokerConfigurationFileService, 
      ITradingAccountInfoRepository tradingAccountInfoRepository,
      INetworkStateProvider networkStateProvider,
      IPrecompiledBrokerConfigurationSetProvider precompiledBrokerConfigurationSetProvider,
      IPublicSettingsGetRequestExceptionHandler publicSettingsGetRequestExceptionHandler,
      IDownloadService downloadService)
    {
      _localTimeService = localTimeService;
      _deserializeAndTranslateBrokerConfigurationJsonService = deserializeAndTranslateBrokerConfigurationJsonService;
      _buildConfiguration = buildConfiguration;
      _brokerConfigurationFileService = brokerConfigurationFileService;
      _tradingAccountInfoRepository = tradingAccountInfoRepository;
      _networkStateProvider = networkStateProvider;
      _precompiledBrokerConfigurationSetProvider = precompiledBrokerConfigurationSetProvider;
      _publicSettingsGetRequestExceptionHandler = publicSettingsGetRequestExceptionHandler;
      _downloadService = downloadService;
      _tradingAccountInfoRepository.TradingAccountInfo.UpdatedEvent.AddListener(this);
      _networkStateProvider.Changed += OnNetworkStateProviderChanged;

      // Start is not awaited, so the constructor returns while the first download may still be
      // running.
      Start();
    }

    public Dictionary<string, IBrokerConfiguration> Set
    {
      get => _set;
      private set
      {
        // A value that AreEqual reports as equal to the current one raises no event.
        if (_set.AreEqual(value))
        {
          return;
        }

        // This is computed before the field changes. BrokerConfigurationSetReceived fires after
        // Changed, and only on a change from null to non-null, which can happen again after a
        // failure has reset Set to null.
        var notify = _set == null && value != null;

        _set = value;

        Changed.Raise();

        if (notify)
        {
          BrokerConfigurationSetReceived.Raise();
        }
      }
    }

    public event Action Changed;
    public event Action BrokerConfigurationSetReceived;

    public void OnUpdated()
    {
      _logger.Info($"Trading Account is updated. Start updating");
      Start();
    }

    private void OnNetworkStateProviderChanged()
    {
      _logger.Info($"NetworkStateProvider state changed to {_networkStateProvider.NetworkState}. Start updating");
      Start();
    }

    private async Task Start()
    {
      // A trigger that arrives during a run is dropped, not queued; only this method reads or
      // writes the flag.
      if (_isInProgress)
      {
        _logger.Info($"Is in progress now. Skip ");
        return;
      }

      _isInProgress = true;
      await UpdateDynamicSettings(PublicCancellationToken.None);
      _isInProgress = false;
    }

    private async Task UpdateDynamicSettings(
      IPublicCancellationToken publicCancellationToken)
    {
      _logger.Info($"Try to update dynamic settings. LastCachedDate = {_lastCachedDate}");

      // A download happens when nothing is cached or the last success is more than a day old. For
      // example, with a cache from 10:00 yesterday, a trigger at 10:01 today downloads, while one
      // at 09:59 today does not.
      if (_lastCachedDate == null || _lastCachedDate < YesterdayUtc())
      {
        await DownloadStoreAndRaiseUpdated(publicCancellationToken);
      }
    }

    private DateTime YesterdayUtc()
    {
      return _localTimeService.LocalUtcNow - 1.Days();
    }

    private async Task DownloadStoreAndRaiseUpdated(
      IPublicCancellationToken publicCancellationToken)
    {
      // When the network is disconnected, Set and the cached date stay as they are, so a later
      // network change triggers another attempt.
      if (_networkStateProvider.NetworkState == NetworkState.Disconnected)
      {
        _logger.Info($"Network is disconnected. Skip updating");
        return;
      }

      try
      {
        _logger.Info("Attempt to download new broker configurations from: `" + _buildConfiguration.BrokerSettingsUrl + "`");

        var json = await _downloadService.DownloadPublicSettings(_buildConfiguration.BrokerSettingsUrl, publicCancellationToken);

        if (_buildConfiguration.ShowTestTools)
        {
          _logger.Info($"Following JSON content: was downloaded {json}");
        }

        if (json == null)
        {
          _logger.Info($"Broker configuration is empty. Skip updating");
          return;
        }

        // The flag tells the translator whether the build configuration implements
        // IDroidBuildConfiguration.
        var (brokerConfigurations, errors) = await _deserializeAndTranslateBrokerConfigurationJsonService
          .TranslateAsync(json, _buildConfiguration is IDroidBuildConfiguration);


        if (errors.Count==0)
        {
          // The time is taken before storing, but the cached date only advances after StoreAsync
          // completes, so a failed store lets the next trigger retry.
          var localNow = _localTimeService.LocalUtcNow;
          await _brokerConfigurationFileService.StoreAsync(json);
          _lastCachedDate = localNow;

          // ToDictionary throws on a duplicate ImmutableSimplifiedName, and the catch below then
          // handles it and sets Set to null.
          var configurations = brokerConfigurations.ToDictionary(c => c.ImmutableSimplifiedName);
          var expectedSet = _precompiledBrokerConfigurationSetProvider.Set.Keys;

          _logger.Info($"Broker configurations json downloaded and translated. Full JSON content was logged if test tools are enabled.");
          // Set is replaced before the check below, so missing precompiled broker keys are only
          // logged and do not keep the new set from being used.
          Set = configurations;

          if (!expectedSet
              .All(k => configurations.Keys.Contains(k)))
          {
            _logger.Info("Application was compiled with following broker configurations: " + expectedSet.JoinToString(", ") + ". But received broker configurations: " + configurations.Keys.JoinToString(", "));
            return;
          }
        }
        else
        {
          _logger.Info($"Errors occured while json processed: " + errors.JoinToString(", "));
          // Translation errors clear Set and leave the cached date as it was, so the next trigger
          // downloads again.
          Set = null;
        }
      }
      catch (Exception e)
      {
        // An exception whose message contains the trampoline text is also logged as a developer
        // error before the general handler runs.
        if (e.Message.Contains("The trampoline method ObjCRuntime.Trampolines"))
        {
          _logger.Info(e, "TouchHttpClient ObjectiveC exception");
          _logger.DevError("TouchHttpClient ObjectiveC exception");
        }

        _publicSettingsGetRequestExceptionHandler.Handle(e);

        Set = null;
      }
    }

    public void Dispose()
    {
      // Removes both subscriptions made in the constructor; a run already in progress is not
      // cancelled, because it uses PublicCancellationToken.None.
      _tradingAccountInfoRepository.TradingAccountInfo.UpdatedEvent.RemoveListener(this);
      _networkStateProvider.Changed -= OnNetworkStateProviderChanged;
    }

    private readonly IBrokerConfigurationFileService _brokerConfigurationFileService;
    private readonly IBuildConfiguration _buildConfiguration;
    private readonly IDeserializeAndTranslateBrokerConfigurationJsonService _deserializeAndTranslateBrokerConfigurationJsonService;
    private readonly IDownloadService _downloadService;
    private readonly ILocalTimeService _localTimeService;
    private readonly INetworkStateProvider _networkStateProvider;
    private readonly IPrecompiledBrokerConfigurationSetProvider _precompiledBrokerConfigurationSetProvider;
    private readonly IPublicSettingsGetRequestExceptionHandler _publicSettingsGetRequestExceptionHandler;
    private readonly ITradingAccountInfoRepository _tradingAccountInfoRepository;
    private bool _isInProgress;
    private DateTime? _lastCachedDate;
    private Dictionary<string, IBrokerConfiguration> _set;
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger("DynamicBrokerConfigurationSetProvider");
  }
}
