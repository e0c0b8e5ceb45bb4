/*
 * Fills a language code into a link template. The current culture name is mapped to its two-letter
 * code through the language repository, and that code replaces the {0} placeholder in the link.
 */
using Core.Container;

namespace Mobile.Domain.Localization
{
    [Export(InstanceKind.SingleInstancePerLifetimeScope, typeof(ILinkLocalizationService))]
    public class LinkLocalizationService : ILinkLocalizationService
    {
        private readonly ICurrentCultureService _currentCultureService;
        private readonly ILanguageRepository _languageRepository;
        private const string DefaultTwoLangCode = "en";


        public LinkLocalizationService(ICurrentCultureService currentCultureService,
                                       ILanguageRepository languageRepository)
        {
            _currentCultureService = currentCultureService;
            _languageRepository = languageRepository;
        }
        /// <summary>
        /// When the culture has no exact match, the lookup leaves null and "en" is used: "en-US"
        /// gives "en", and "de-AT" also falls back to "en". The link must be a valid composite
        /// format string, or string.Format throws FormatException.
        /// </summary>
        public string FormatLinkWithLanguage(string link)
        {
            _languageRepository.TryGetTwoLetterCodeByLanguageName(
                _currentCultureService.GetCurrentCultureName(),
                out string? languageTwoCode);
            return string.Format(link, languageTwoCode ?? DefaultTwoLangCode);
        }
    }
}
