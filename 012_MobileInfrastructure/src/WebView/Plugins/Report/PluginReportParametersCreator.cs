/*
 * Builds the form fields sent with a plugin report, each encoded with the shared HTTP request
 * encoding. The method is an iterator, so the encoding, timestamp and every service value are read
 * when the sequence is enumerated, not when CreateReportParameters is called. Enumerating the
 * sequence twice reads them twice, and the second pass may produce a different timestamp.
 */
using System;
using System.Collections.Generic;

using Core.Container;
using Mobile.Domain.CId;
using Mobile.Domain.Parameters;
using Mobile.Domain.Plugin;
using Mobile.Domain.Time;
using Mobile.Infrastructure.Api.UploadingParameters;
using Mobile.Infrastructure.Http;
using Mobile.ViewModels.Plugins.ReportPlugin;

namespace Mobile.Infrastructure.WebView.Plugins.Report;

[Export(typeof(IPluginReportParametersCreator))]
public class PluginReportParametersCreator : IPluginReportParametersCreator
{
    private readonly IBrokerConfigurationRepository _brokerConfigurationRepository;
    private readonly ICIdLoginService _cidLoginService;
    private readonly IDeviceInfoService _deviceInfoService;
    private readonly IHttpRequestParameters _httpRequestParameters;
    private readonly ITimeService _timeService;

    public PluginReportParametersCreator(IHttpRequestParameters httpRequestParameters, ICIdLoginService cidLoginService, IDeviceInfoService deviceInfoService,
        IBrokerConfigurationRepository brokerConfigurationRepository, ITimeService timeService)
    {
        _httpRequestParameters = httpRequestParameters;
        _cidLoginService = cidLoginService;
        _deviceInfoService = deviceInfoService;
        _brokerConfigurationRepository = brokerConfigurationRepository;
        _timeService = timeService;
    }

    public IEnumerable<IUploadParameter> CreateReportParameters(IPluginInfo pluginInfo, PluginReportReason reportReason)
    {
        var encoding = _httpRequestParameters.Encoding;
        // Server time is used when it is known, with the device's UTC clock as the fallback;
        // either way the value is sent as whole Unix seconds in decimal text.
        var timestamp = _timeService.ServerUtcNow.HasValue
            ? new DateTimeOffset(_timeService.ServerUtcNow.Value).ToUnixTimeSeconds().ToString()
            : DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString();

        yield return new KeyValueParameter("PluginId", pluginInfo.Id.ToString(), encoding);
        // A missing profile, and at 541 a missing auth token, sends an empty string rather than
        // omitting the field, so every enumeration yields the same seven keys.
        yield return new KeyValueParameter("UserId", _cidLoginService.UserProfile?.UserId.ToString() ?? string.Empty, encoding);
        yield return new KeyValueParameter("Reason", reportReason.ToString(), encoding);
        yield return new KeyValueParameter("Timestamp", timestamp, encoding);
        yield return new KeyValueParameter("Platform", _deviceInfoService.Platform, encoding);
        yield return new KeyValueParameter("PlantId", _brokerConfigurationRepository.CurrentBrokerConfiguration.PlantId, encoding);
        yield return new KeyValueParameter("AuthToken", _cidLoginService.AuthToken ?? string.Empty, encoding);
    }
}
