using Core.Container;
using Mobile.Domain.Localization;

namespace Mobile.Infrastructure.CId
{
    /// <summary>
    /// The app's current language, as its two-letter code when the language is known and as the
    /// short culture name otherwise; CidPreferredLanguageSaveService keeps the profile's preferred
    /// language equal to it.
    /// </summary>
    [Export(InstanceKind.Singleton, typeof(ICIdPreferredLanguageProvider))]
    public class CIdPreferredLanguageProvider : ICIdPreferredLanguageProvider
    {
        private readonly ICurrentCultureService _currentCultureService;
        private readonly ILanguageRepository _languageRepository;

        public CIdPreferredLanguageProvider(ICurrentCultureService currentCultureService, ILanguageRepository languageRepository)
        {
            _currentCultureService = currentCultureService;
            _languageRepository = languageRepository;
        }

        public string PreferredLanguage =>
            _languageRepository.TryGetLanguageByCultureName(_currentCultureService.GetCurrentCultureName(), out var language)
                ? language.TwoLetterCode
                : _currentCultureService.GetShortCurrentCultureName();
    }
}
