/*
 * Maps a two-letter system language code to the language segment used in the broker's URLs, using
 * a fixed lookup table.
 */
using Core.Container;
using System.Collections.Generic;
using Core.Tools.Extensions;

namespace Mobile.Infrastructure.CId.ELRONEX
{
    [Export(typeof(IElronexLanguageTranslator))]
    public sealed class ElronexLanguageTranslator : IElronexLanguageTranslator
    {
        /// <summary>
        /// Most keys map to themselves, but a few do not: "en" gives "uk", "vi" gives "vn", and two
        /// keys both give "ru". Lookup uses the dictionary's default comparer, so matching is exact
        /// and case-sensitive.
        /// </summary>
        private readonly Dictionary<string, string> _languagesMap = new()
        {
            { "pl"                 , "pl" },
            { "de"                 , "de" },
            { "it"                 , "it" },
            { "fr"                 , "fr" },
            { "ru"                 , "ru" },
            { "zz"                 , "ru" },
            { "es"                 , "es" },
            { "zh"                 , "zh" },
            { "ms"                 , "ms" },
            { "ar"                 , "ar" },
            { "id"                 , "id" },
            { "th"                 , "th" },
            { "ko"                 , "ko" },
            { "tr"                 , "tr" },
            { "en"                 , "uk" },
            { "vi"                 , "vn" }
        };

        /// <summary>
        /// A code missing from the table returns the default from GetItemOrDefault, which
        /// ElronexUrlsFormatter treats as no language when it is null or empty.
        /// </summary>
        public string TryTranslate(string systemLanguage)
        {
            return _languagesMap.GetItemOrDefault(systemLanguage);
        }
    }
}
