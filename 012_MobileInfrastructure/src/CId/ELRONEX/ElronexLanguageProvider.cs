/*
 * Derives the language code for the broker's URLs from the current culture name.
 */
using System.Linq;
using Core.Container;
using Core.Tools.Threading.Asserts;
using Mobile.Domain.Localization;

namespace Mobile.Infrastructure.CId.ELRONEX
{
    [Export(typeof(IElronexLanguageProvider))]
    public sealed class ElronexLanguageProvider : IElronexLanguageProvider
    {
        private readonly ICurrentCultureService _currentCultureService;
        private readonly IElronexLanguageTranslator _languageTranslator;

        public ElronexLanguageProvider(ICurrentCultureService currentCultureService, IElronexLanguageTranslator languageTranslator)
        {
            ThreadAssert.IsMain();
            _currentCultureService = currentCultureService;
            _languageTranslator = languageTranslator;
        }

        /// <summary>
        /// Takes the part before the first '-' and maps it through the translator, so "de-AT" gives
        /// "de"; a name without a dash is passed whole, and a code the translator does not know
        /// yields its default.
        /// </summary>
        public string TryGetCurrentLanguage()
        {
            string systemLanguage = _currentCultureService
                                        .GetCurrentCultureName()
                                        .Split('-')
                                        .FirstOrDefault();
            return _languageTranslator.TryTranslate(systemLanguage);
        }
    }
}
