/*
 * Declares string-to-string translation of a system language value, with no separate success flag.
 */
namespace Mobile.Infrastructure.CId.ELRONEX
{
    public interface IElronexLanguageTranslator
    {
        string TryTranslate(string systemLanguage);
    }
}
