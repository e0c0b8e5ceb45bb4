/*
 * Lists supported languages, looks one up by two-letter code or culture name, and maps a language
 * name to its code; each Try method's out value is not null on true.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Mobile.Domain.Localization;

public interface ILanguageRepository
{
    IEnumerable<ILanguage> SupportedLanguages { get; }

    bool TryGetLanguageByCode(string twoLetterCode, [NotNullWhen(true)] out ILanguage language);

    bool TryGetLanguageByCultureName(string cultureName, [NotNullWhen(true)] out ILanguage language);
    bool TryGetTwoLetterCodeByLanguageName(string languageName, [NotNullWhen(true)] out string twoLetterCode);
}
