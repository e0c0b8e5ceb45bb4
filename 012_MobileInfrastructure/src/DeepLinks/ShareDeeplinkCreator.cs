/*
 * Builds absolute share links from the web URL in the build configuration and a relative path. It
 * attaches the logged-in user's nickname as "u" through the URL parameter service, under the same
 * broker condition the other link creators use. When the build is Fp or the invite app is
 * disabled, an empty parameter list is passed instead.
 */
using System;
using Core.BrokerConfiguration;
using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Connection;
using Mobile.Domain.Parameters;
using Mobile.ViewModels.Services.Deeplink;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.Infrastructure.DeepLinks;

[Export(typeof(IShareDeeplinkCreator), InstanceKind.Global)]
public class ShareDeeplinkCreator : IShareDeeplinkCreator
{
    private readonly IAddParametersToUrlServiceIfNeeded _addParametersToUrlServiceIfNeeded;
    private readonly IBrokerConfigurationRepository _brokerConfigurationRepository;
    private readonly IBuildConfiguration _buildConfiguration;
    private readonly ICIdLoggedInUserService _cIdLoggedInUserService;

    /// <summary>
    /// The same "u" key the other creators use for the nickname and that the invite handler checks
    /// for.
    /// </summary>
    public const string NicknameParameterKey = "u";

    public ShareDeeplinkCreator(
        IBuildConfiguration buildConfiguration,
        ICIdLoggedInUserService cIdLoggedInUserService,
        IAddParametersToUrlServiceIfNeeded addParametersToUrlServiceIfNeeded,
        IBrokerConfigurationRepository brokerConfigurationRepository)
    {
        _buildConfiguration = buildConfiguration;
        _cIdLoggedInUserService = cIdLoggedInUserService;
        _addParametersToUrlServiceIfNeeded = addParametersToUrlServiceIfNeeded;
        _brokerConfigurationRepository = brokerConfigurationRepository;
    }

    /// <summary>
    /// The base is CTraderWebUrl + "/" + relative, the same shape IDeeplinkCreator produces; the
    /// URL and the parameter pairs are then given to AddParametersWithoutTrimmingUrl.
    /// </summary>
    public string CreateAbsoluteWithInviter(string relative)
    {
        return _addParametersToUrlServiceIfNeeded
            .AddParametersWithoutTrimmingUrl(_buildConfiguration.CTraderWebUrl + "/" + relative, GetUrlParameters())
            .NotNull();
    }

    /// <summary>
    /// Returns an empty array when CrossBrokerType is Fp or the current broker has the invite app
    /// disabled, and otherwise a single nickname pair.
    /// </summary>
    private (string key, string value)[] GetUrlParameters()
    {
        if (_buildConfiguration.CrossBrokerType == CrossBrokerType.Fp || !_brokerConfigurationRepository.CurrentBrokerConfiguration.IsInviteAppEnabled)
            return Array.Empty<(string, string)>();
        
        // The value is null when no user is logged in; the pair is still passed on.
        return new[]
        {
            (NicknameParameterKey, _cIdLoggedInUserService.LoggedInUser?.Nickname),
        };
    }
}
