using System;
using Core.Container;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Localization;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Services.Browser;

namespace Mobile.ViewModels.CId.WebView;

/// <summary>
/// Opens the privacy policy, in the current language, in the in-app browser.
/// </summary>
[Export(InstanceKind.Singleton, typeof(IPrivacyPolicyService))]
public sealed class PrivacyPolicyService : IPrivacyPolicyService
{
    // The browser is platform code and is only needed once the user asks for the policy.
    private readonly Lazy<IBrowserService> _browserServiceLazy;
    private readonly IBuildConfiguration _buildConfiguration;
    private readonly ILinkLocalizationService _linkLocalizationService;

    public PrivacyPolicyService(
        Lazy<IBrowserService> browserServiceLazy,
        IBuildConfiguration buildConfiguration,
        ILinkLocalizationService linkLocalizationService)
    {
        _browserServiceLazy = browserServiceLazy;
        _buildConfiguration = buildConfiguration;
        _linkLocalizationService = linkLocalizationService;
    }

    public void ShowPrivacyPolicyWebView()
    {
        var url = _linkLocalizationService.FormatLinkWithLanguage(_buildConfiguration.NewPrivacyPolicyLink);
        _browserServiceLazy.Value.OpenBrowser(url, MobileStrings.PrivacyPolicy);
    }
}
