/*
 * Works out the fallback culture name. It first tries the operating system language when automatic
 * detection is enabled in the language settings section. It then tries the culture name stored in
 * that section. If neither matches a supported language, it uses en-US.
 */
using Core.Container;
using Core.GuiSettings.Model;
using Mobile.Domain.Localization;
using Mobile.Domain.Repositories;
using Mobile.Infrastructure.Configuration;
using System.Linq;

namespace Mobile.Infrastructure.PersistingMechanism.GUISettings;

[Export(typeof(IDefaultCultureProvider))]
public class DefaultCultureProvider : IDefaultCultureProvider
{
    private const string DefaultCulture = "en-US";
    private readonly IDetectOSLanguageService _detectOsLanguageService;
    private readonly ICIdGuiSettingsStorage _guiSettingsStorage;
    private readonly ILanguageRepository _languageRepository;

    public DefaultCultureProvider(
        IDetectOSLanguageService detectOsLanguageService,
        ILanguageRepository languageRepository,
        ICIdGuiSettingsStorage guiSettingsStorage)
    {
        _detectOsLanguageService = detectOsLanguageService;
        _languageRepository = languageRepository;
        _guiSettingsStorage = guiSettingsStorage;
    }

    public string GetDefaultCulture()
    {
        // A null from GetCultureName, meaning no supported match, gives the en-US constant.
        return GetCultureName() ?? DefaultCulture;
    }

    protected virtual string? GetCultureName()
    {
        string? preferredCulture = null;

        var languageSettings = _guiSettingsStorage.GetSection<LanguageSettingsSection>();

        if (languageSettings.AutomaticallyDetectCulture)
        {
            var languageName = _detectOsLanguageService.Get2LettersISOLanguageName();

            // This is a substring match, and the first supported culture in repository order wins.
            // For example, a detected "de" would pick the first culture whose name contains "de",
            // such as "de-DE".
            preferredCulture = _languageRepository.SupportedLanguages.FirstOrDefault(c => c.CultureName.Contains(languageName))?.CultureName;
        }

        // A failed or disabled detection, including an empty result, falls back to the stored
        // setting.
        if (string.IsNullOrEmpty(preferredCulture))
        {
            preferredCulture = GetCultureNameFromLanguageList(languageSettings.CultureName);
        }

        return preferredCulture;
    }

    private string? GetCultureNameFromLanguageList(string culture)
    {
        // Unlike OS detection, this requires an exact match with a supported culture name.
        // Otherwise it returns null.
        return _languageRepository.SupportedLanguages.FirstOrDefault(c => c.CultureName == culture)?.CultureName;
    }
}
