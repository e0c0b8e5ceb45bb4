/*
 * Builds the URL for a plugin at a given placement. It takes the plugin's URL, resolves a
 * language, maps the placement to a short code and appends the parameters theme, lang, platform,
 * placement and id through the shared URL parameter service. When a symbol is given it appends
 * symbol last, in a second call.
 */
#nullable enable
using System;
using Core.Container;
using Mobile.Domain.Application.Themes;
using Mobile.Domain.Connection;
using Mobile.Domain.Localization;
using Mobile.Domain.Plugin;
using Mobile.ViewModels.Services.Navigation;



namespace Mobile.ViewModels.Services.Plugin;

/// <inheritdoc />
[Export(typeof(IPluginUrlParametersService))]
public class PluginUrlParametersService : IPluginUrlParametersService
{
    private readonly IAddParametersToUrlServiceIfNeeded _addParametersToUrlServiceIfNeeded;
    private readonly ICIdLoggedInUserService _cIdLoggedInUserService;
    private readonly ICurrentCultureService _cultureService;
    private readonly ILanguageRepository _languageRepository;
    private readonly IPlatformKindProvider _platformKindProvider;
    private readonly IThemeProvider _themeProvider;

    public PluginUrlParametersService(IThemeProvider themeProvider, ICIdLoggedInUserService cIdLoggedInUserService,
        IPlatformKindProvider platformKindProvider, IAddParametersToUrlServiceIfNeeded addParametersToUrlServiceIfNeeded,
        ILanguageRepository languageRepository, ICurrentCultureService cultureService)
    {
        _themeProvider = themeProvider;
        _cIdLoggedInUserService = cIdLoggedInUserService;
        _platformKindProvider = platformKindProvider;
        _addParametersToUrlServiceIfNeeded = addParametersToUrlServiceIfNeeded;
        _languageRepository = languageRepository;
        _cultureService = cultureService;
    }

    public string? AddParameters(IPluginInfo pluginInfo, string? symbolName, PluginPlacement placement)
    {
        var url = pluginInfo.GetUrl(placement);

        // The language starts as the logged-in user's preferred language. It is replaced by the
        // two-letter code of the current culture whenever the repository knows that culture, so
        // the culture wins. If neither is available, the value stays null.
        var userLanguage = _cIdLoggedInUserService.LoggedInUser?.PreferredLanguage;
        if (_languageRepository.TryGetLanguageByCultureName(_cultureService.GetCurrentCultureName(), out var language))
        {
            userLanguage = language.TwoLetterCode;
        }

        // Only three placements are mapped. Any other placement throws InvalidOperationException
        // before the URL is touched.
        var placementString = placement switch
        {
            PluginPlacement.MarketOverviewWatchlist => "wl_bs",
            PluginPlacement.MarketWatchSymbolBottomSheet => "so_bs",
            PluginPlacement.MarketWatchSymbolEdgeButtonBadge => "so_eb",
            var _ => throw new InvalidOperationException(),
        };

        // The parameters are appended in this array's order, and it is this order that appears in
        // the final query string.
        var additionalParameters = new (string Name, string Value)[]
        {
            ("theme", _themeProvider.MainThreadTheme.ToAnalyticString()),
            ("lang", userLanguage!),
            ("platform", _platformKindProvider.GetStringForRequest()),
            ("placement", placementString),
            ("id", pluginInfo.Id.ToString()),
        };

        url = _addParametersToUrlServiceIfNeeded.AddParameters(url!, additionalParameters); // url not null in actual usage, warning is because we use <Nullable> to "annotate" arguments
        if (symbolName != null)
        {
            url = _addParametersToUrlServiceIfNeeded.AddParameters(url,
                ("symbol", symbolName));
        }
        return url;
    }
}
