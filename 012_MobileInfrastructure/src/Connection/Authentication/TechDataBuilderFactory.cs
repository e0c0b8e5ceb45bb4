/*
 * Creates the default tech-data builder for session-data requests, seeded with proxy IP, machine,
 * build, device, broker, account, language and network fields. Application type and language are
 * resolved once in the constructor. Every other value is read again on each GetDefaultBuilder
 * call, so it reflects state at call time. The broker configuration and trader account providers
 * are lazy and are resolved on the first GetDefaultBuilder call.
 */
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.Instrumentation;
using Mobile.Domain.Localization;
using Mobile.Domain.Network;
using Mobile.Domain.Parameters;
using Mobile.Domain.User;
using Mobile.Infrastructure.Server.Connections.BestProxy;
using Mobile.Infrastructure.Server.Connections.Server;
using Mobile.ViewModels.Services;
using System;
using System.Collections.Generic;

namespace Mobile.Infrastructure.Connection.Authentication;

/// <summary>
/// Registered with the container under ITechDataBuilderFactory, which SessionDataRequestManager
/// receives.
/// </summary>
[Export(typeof(ITechDataBuilderFactory))]
public class TechDataBuilderFactory : ITechDataBuilderFactory
{
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(TechDataBuilderFactory));
    /// <summary>
    /// Language used when the current culture name has no two-letter code in the language
    /// repository.
    /// </summary>
    private const string DefaultTwoLangCode = "en";
    
    private readonly IProxyInfoIpProvider<IServerProxyListRepository> _proxyInfoIpProvider;
    private readonly Core.Tools.Application.Instrumentation.IUserMachineIdProvider _userMachineIdProvider;
    private readonly string _applicationType;
    private readonly IDeviceInfoService _deviceInfoService;
    private readonly Lazy<IBrokerConfigurationRepository> _brokerConfigurationRepository;
    private readonly Lazy<ICurrentTraderAccountProvider> _currentTraderAccountProvider;
    private readonly string _language;
    private readonly IBuildConfiguration _buildConfiguration;
    private readonly INetworkConnectivityProvider _networkConnectivityProvider;

    public TechDataBuilderFactory(
        IProxyInfoIpProvider<IServerProxyListRepository> proxyInfoIpProvider,
        Core.Tools.Application.Instrumentation.IUserMachineIdProvider userMachineIdProvider,
        IPlatformKindProvider platformKindProvider,
        IDeviceInfoService deviceInfoService,
        Lazy<IBrokerConfigurationRepository> brokerConfigurationRepository,
        Lazy<ICurrentTraderAccountProvider> currentTraderAccountProvider,
        ICurrentCultureService currentCultureService,
        ILanguageRepository languageRepository,
        IBuildConfiguration buildConfiguration,
        INetworkConnectivityProvider networkConnectivityProvider)
    {
        _proxyInfoIpProvider = proxyInfoIpProvider;
        _userMachineIdProvider = userMachineIdProvider;
        _deviceInfoService = deviceInfoService;
        _brokerConfigurationRepository = brokerConfigurationRepository;
        _currentTraderAccountProvider = currentTraderAccountProvider;
        _buildConfiguration = buildConfiguration;
        _networkConnectivityProvider = networkConnectivityProvider;
        _applicationType = platformKindProvider.GetStringForSessionDataRequest();
        // Fixed for the factory's lifetime; a culture change after construction is not reflected
        // in the "language" field.
        _language = languageRepository.TryGetTwoLetterCodeByLanguageName(
            					 		currentCultureService.GetCurrentCultureName(),
            					 		out var twoLetterCode)
            					 		? twoLetterCode
            					 		: DefaultTwoLangCode;
    }

    
    /// <summary>
    /// Logs an error when there is no current account or its broker name is null, but still builds;
    /// environment and broker_name then serialize as JSON null, as does a null cServerSessionId.
    /// </summary>
    public ITechDataBuilder GetDefaultBuilder(string cServerSessionId, bool isFirstLaunch = false)
    {
        if (_currentTraderAccountProvider.Value.CurrentTraderAccount?.BrokerName is null)
        {
            _logger.Error("CTXM-15084 ProtoSessionDataReq.TechData: broker_name is null");
        }

        // Seeds 22 keys, and any of them supplied again through EnrichFrom makes Add throw. The
        // display resolution is formatted as width "x" height; for example, 1080 and 2400 give
        // "1080x2400".
        return new TechDataBuilder(new Dictionary<string, object>
        {
            { "ip", _proxyInfoIpProvider.ClientIpOrDefaultIfUninitialized },
            { "cserver_session_id", cServerSessionId },
            { "machine_id", _userMachineIdProvider.Id },
            { "app_type", _applicationType },
            { "app_version", _buildConfiguration.DisplayNameVersion },
            { "os_version", _deviceInfoService.OsVersion },
            { "os_version_short", _deviceInfoService.OsMajorVersion },
            { "plant_id", _brokerConfigurationRepository.Value.CurrentBrokerConfiguration.PlantId },
            { "environment", _currentTraderAccountProvider.Value.CurrentTraderAccount?.Environment },
            { "broker_name", _currentTraderAccountProvider.Value.CurrentTraderAccount?.BrokerName },
            { "language", _language},
            { "display_resolution", $"{_deviceInfoService.DisplayWidth}x{_deviceInfoService.DisplayHeight}" },
            { "screen_inches", _deviceInfoService.DisplayDiagonalInches},
            { "is_tablet", _deviceInfoService.IsTablet},
            { "device_brand", _deviceInfoService.DeviceManufacturer},
            { "device_model", _deviceInfoService.PhoneModel },
            { "app_version_short", _buildConfiguration.TwoComponentVersion},
            { "app_broker_name", _buildConfiguration.OriginalBrokerName},
            { "samsung_series", _deviceInfoService.SamsungSeries },
            { "is_first_launch", isFirstLaunch},
            { "is_wifi_connected", _networkConnectivityProvider.IsWifiConnected},
	        { "connection_strength", _networkConnectivityProvider.ConnectionStrength}
            });
    }
}
