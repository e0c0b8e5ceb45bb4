/*
 * Fills a broker URL template with the current language and a one-time token by plain string
 * replacement.
 */
using Core.Container;

namespace Mobile.Infrastructure.CId.ELRONEX
{
    [Export(typeof(IElronexUrlsFormatter))]
    public sealed class ElronexUrlsFormatter : IElronexUrlsFormatter
    {
        /// <summary>
        /// Placeholders are replaced literally rather than through string.Format, so any other
        /// braces in a template stay as they are.
        /// </summary>
        private const string LanguagePlaceholder = "{lang}";
        private const string NullLanguagePlaceholder = $"{LanguagePlaceholder}/";
        private const string TokenPlaceholder = "{0}";
        private readonly IElronexLanguageProvider _elronexLanguageProvider;

        public ElronexUrlsFormatter(IElronexLanguageProvider elronexLanguageProvider)
        {
            _elronexLanguageProvider = elronexLanguageProvider;
        }

        public string Format(string elronexUrlTemplate, string oneTimeToken)
        {
            string currentLanguage = _elronexLanguageProvider.TryGetCurrentLanguage();

            // Example: "/{lang}/open?t={0}" with language "de" and token "abc" gives
            // "/de/open?t=abc". With no language, the whole "{lang}/" segment is removed, giving
            // "/open?t=abc". A null token likewise removes "{0}", since string.Replace drops
            // matches when the new value is null.
            string languagePlaceholder = string.IsNullOrEmpty(currentLanguage)
                ? NullLanguagePlaceholder
                : LanguagePlaceholder;

            return elronexUrlTemplate
                                .Replace(languagePlaceholder, currentLanguage)
                                .Replace(TokenPlaceholder, oneTimeToken);
        }
    }
}
