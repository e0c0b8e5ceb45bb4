/*
 * Holds the static table of languages the app offers, each with a two-letter code, a culture name
 * and a native display name. The array is created on the first read of Languages and reused
 * afterwards. The order here is the order callers enumerate, so first-match lookups meet English
 * before any other entry.
 */
using Language = Mobile.Domain.Localization.Language;

namespace Mobile.Domain.Localization
{
    public static class MobileLanguages
    {
        private static ILanguage[]? _languages;
        /// <summary>
        /// LanguageRepository matches these entries by exact string equality, so a culture name
        /// that differs in region or case finds nothing. Only the Arabic entry sets RightToLeft.
        /// </summary>
        public static IEnumerable<ILanguage> Languages => _languages ??= new ILanguage[]
        {
            new Language("en", "en-US", "English"),
            new Language("ru", "ru-RU", "Русский"),

            new Language("pt", "pt-PT", "Português"),
            new Language("es", "es-ES", "Español"),

            new Language("fr", "fr-FR", "Français"),
            new Language("it", "it-IT", "Italiano"),
            new Language("el", "el-GR", "Ελληνικά"),
            new Language("tr", "tr-TR", "Türkçe"),
            new Language("de", "de-DE", "Deutsch"),

            new Language("hu", "hu-HU", "Magyar"),
            new Language("pl", "pl-PL", "Polski"),

            new Language("ko", "ko-KR", "한국어"),
            new Language("zh", "zh-Hans", "中文"),
            new Language("ja", "ja-JP", "日本語"),
            new Language("vi", "vi-VN", "Tiếng việt"),

            new Language("ar", "ar-SA", "العربية", RightToLeft: true),

            new Language("cs", "cs-CZ", "Čeština"),
            new Language("sl", "sl-SI", "Slovenščina"),
            new Language("sk", "sk-SK", "Slovenčina"),
            new Language("sr", "sr-Latn-RS", "Српски"),

            new Language("th", "th-TH", "ไทย"),
            new Language("id", "id-ID", "Indonesia"),
            new Language("ms", "ms-MY", "Bahasa Melayu")
        };
    }
}
