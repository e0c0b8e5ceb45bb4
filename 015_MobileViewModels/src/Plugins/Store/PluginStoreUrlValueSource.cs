/*
 * Computes the plugin store web view address and exposes it as a cached value source.
 * CalculateValue starts from the build's configured store URL and adds theme and language query
 * parameters. It then adds the auth token when one is stored. Logging in invalidates the cached
 * value, so the next read rebuilds the URL with the new user's language and token, and subscribers
 * to Invalidated can refresh.
 */
using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Application.Themes;
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.Connection;
using Mobile.Domain.Localization;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Plugins.Store;

[Export(InstanceKind.SingleInstancePerApplication, typeof(IPluginStoreUrlValueSource))]
public sealed class PluginStoreUrlValueSource : ValueSource<string>, IPluginStoreUrlValueSource
{
    private readonly IAddParametersToUrlServiceIfNeeded _addParametersToUrlServiceIfNeeded;
    private readonly IBuildConfiguration _buildConfiguration;
    private readonly ICIdLoggedInUserService _cIdLoggedInUserService;
    private readonly ICIdLoginPersistenceService _cIdLoginPersistenceService;
    private readonly ICurrentCultureService _cultureService;
    private readonly ILanguageRepository _languageRepository;
    private readonly IThemeProvider _themeProvider;

    public PluginStoreUrlValueSource(IAddParametersToUrlServiceIfNeeded addParametersToUrlServiceIfNeeded,
                                     IBuildConfiguration buildConfiguration,
                                     ICIdLoggedInUserService cIdLoggedInUserService,
                                     ICIdLoginPersistenceService cIdLoginPersistenceService,
                                     ICurrentCultureService cultureService,
                                     ILanguageRepository languageRepository,
                                     IThemeProvider themeProvider)
    {
        _addParametersToUrlServiceIfNeeded = addParametersToUrlServiceIfNeeded;
        _buildConfiguration = buildConfiguration;
        _cIdLoggedInUserService = cIdLoggedInUserService;
        _cIdLoginPersistenceService = cIdLoginPersistenceService;
        _cultureService = cultureService;
        _languageRepository = languageRepository;
        _themeProvider = themeProvider;
        // Logging in changes the preferred language and the stored token, both inputs of
        // CalculateValue, so the handler invalidates the cached URL.
        _cIdLoggedInUserService.LoggedIn += OnLoggedIn;
    }

    protected override string CalculateValue()
    {
        var url = _buildConfiguration.WebViewPluginStoreUrl;

        // The logged-in user's preferred language is only a fallback, and it is null when nobody
        // is logged in.
        var language = _cIdLoggedInUserService.LoggedInUser?.PreferredLanguage;

        // A language found for the current culture name overrides that fallback with its
        // two-letter code.
        if (_languageRepository.TryGetLanguageByCultureName(_cultureService.GetCurrentCultureName(), out var currentLanguage))
        {
            language = currentLanguage.TwoLetterCode;
        }

        var themeParameter = ("theme", _themeProvider.MainThreadTheme.ToAnalyticString());
        // The language can still be null here when no user is logged in and the culture has no
        // matching language. AddParameters decides how such a value is handled.
        var langParameter = ("lang", language);

        url = _addParametersToUrlServiceIfNeeded.AddParameters(url, [themeParameter, langParameter]);

        // The token is added in a separate call and only when one is stored, so a URL built while
        // logged out carries no token parameter.
        if (_cIdLoginPersistenceService.TryGetAuthToken(out var token))
        {
            url = _addParametersToUrlServiceIfNeeded.AddParameters(url, ("token", token));
        }

        return url.NotNull();
    }

    private void OnLoggedIn(CIdLoggedInEventArgs _)
    {
        Invalidate();
    }
}
