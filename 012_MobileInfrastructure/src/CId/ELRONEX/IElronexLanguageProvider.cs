/*
 * Declares a parameterless TryGetCurrentLanguage that returns a string, with no separate success
 * flag.
 */
namespace Mobile.Infrastructure.CId.ELRONEX
{
    public interface IElronexLanguageProvider
    {
        string TryGetCurrentLanguage();
    }
}
