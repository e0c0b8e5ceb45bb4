/*
 * Declares a parameterless query for the two-letter ISO language name as a string.
 */
namespace Mobile.Infrastructure.Configuration
{
    public interface IDetectOSLanguageService
    {
        string Get2LettersISOLanguageName();
    }
}
