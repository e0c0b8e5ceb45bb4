/*
 * Looks up supported languages by two-letter code or by culture name. The supported list is built
 * once, on first access, from the static MobileLanguages table. The test provider's language is
 * appended when development test tools are shown. Because the result is cached, later changes to
 * ShowTestTools are not seen. Each lookup returns the first exact match, so a duplicated code or
 * culture resolves to the earlier entry.
 */
using System.Diagnostics.CodeAnalysis;

using Core.Container;
using Core.Tools.Application.Configuration;

namespace Mobile.Domain.Localization
{
    [Export(InstanceKind.SingleInstancePerContainer, typeof(ILanguageRepository))]
    public class LanguageRepository : ILanguageRepository
    {
        private readonly IShowDevelopmentFeatures _showDevelopmentFeatures;
        private readonly ITestLanguageProvider _testLanguageProvider;
        private IEnumerable<ILanguage>? _supportedLanguageList;

        public LanguageRepository(IShowDevelopmentFeatures showDevelopmentFeatures, ITestLanguageProvider testLanguageProvider)
        {
            _showDevelopmentFeatures = showDevelopmentFeatures;
            _testLanguageProvider = testLanguageProvider;
        }

        public bool TryGetLanguageByCode(string twoLetterCode, [NotNullWhen(true)] out ILanguage? language)
        => (language = SupportedLanguages!.FirstOrDefault(l => l!.TwoLetterCode == twoLetterCode)) is not null;

        /// <summary>
        /// Matches on CultureName with exact string equality and returns the code of that entry. A
        /// culture such as "en-GB" that is not in the list gives false and a null code.
        /// </summary>
        public bool TryGetTwoLetterCodeByLanguageName(string languageName, [NotNullWhen(true)] out string? twoLetterCode)
            => (twoLetterCode = SupportedLanguages!.FirstOrDefault(l => l!.CultureName == languageName)?.TwoLetterCode) is not null;

        public IEnumerable<ILanguage> SupportedLanguages
        => _supportedLanguageList ??= _showDevelopmentFeatures.ShowTestTools
                ? MobileLanguages.Languages.Append(_testLanguageProvider.TestLanguage)
                : MobileLanguages.Languages;

        public bool TryGetLanguageByCultureName(string cultureName, [NotNullWhen(true)] out ILanguage? language)
            => (language = SupportedLanguages!.FirstOrDefault(l => l!.CultureName == cultureName)) is not null;
    }
}
