/*
 * Builds the chart settings page URL by adding platform, theme and language query parameters to a
 * base URL, or returns an error result when the base URL is missing. The language code comes from
 * the current culture when the language repository can resolve it, and otherwise from the
 * logged-in user's preferred language. The parameter service does the actual appending and
 * receives the base URL plus the three name/value pairs.
 */
using Core.Container;
using Core.Tools.Threading.Asserts;
using Mobile.Domain.Application.Themes;
using Mobile.Domain.CId.Configurations;
using Mobile.Domain.Connection;
using Mobile.Domain.Localization;
using Mobile.ViewModels.Services;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Chart.Settings;

[Export(typeof(IChartSettingsUrlService))]
public sealed class ChartSettingsUrlService : IChartSettingsUrlService
{
    private readonly IAddParametersToUrlServiceIfNeeded _addParametersToUrlServiceIfNeeded;
    private readonly ICIdLoggedInUserService _cIdLoggedInUserService;
    private readonly ICurrentCultureService _cultureService;
    private readonly ILanguageRepository _languageRepository;
    private readonly IPlatformKindProvider _platformKindProvider;
    private readonly IThemeProvider _themeProvider;

    public ChartSettingsUrlService(
        IThemeProvider themeProvider,
        ILanguageRepository languageRepository,
        IAddParametersToUrlServiceIfNeeded addParametersToUrlServiceIfNeeded,
        ICIdLoggedInUserService cIdLoggedInUserService,
        ICurrentCultureService cultureService,
        IPlatformKindProvider platformKindProvider)
    {
        // The service must be created on the main thread, and ThreadAssert checks this in the
        // constructor.
        ThreadAssert.IsMain();

        _themeProvider = themeProvider;
        _languageRepository = languageRepository;
        _addParametersToUrlServiceIfNeeded = addParametersToUrlServiceIfNeeded;
        _cIdLoggedInUserService = cIdLoggedInUserService;
        _cultureService = cultureService;
        _platformKindProvider = platformKindProvider;
    }

    public GetUrlActionResult AddUrlParameters(string? baseUrl)
    {
        // Null, empty or whitespace-only input such as "   " returns InvalidBaseUrl at once, and
        // no parameters are built.
        if (string.IsNullOrWhiteSpace(baseUrl))
        {
            return new GetUrlActionResult(GetUrlActionError.InvalidBaseUrl);
        }

        // This is the fallback value, and it starts as null when no user is logged in.
        string? languageTwoLetterCode = _cIdLoggedInUserService.LoggedInUser?.PreferredLanguage;
        // Example: if the current culture name resolves to a language, that language's two-letter
        // code replaces the user's preference; if it does not resolve, the preference stays.
        if (_languageRepository.TryGetLanguageByCultureName(_cultureService.GetCurrentCultureName(), out ILanguage? language))
        {
            languageTwoLetterCode = language.TwoLetterCode;
        }

        (string, string)[] parameters =
        {
            ("platform", _platformKindProvider.GetStringForRequest()),
            ("theme", _themeProvider.MainThreadTheme.ToAnalyticString()),
            ("lang", languageTwoLetterCode!)
        };

        return new GetUrlActionResult(_addParametersToUrlServiceIfNeeded.AddParameters(baseUrl, parameters));
    }
}
