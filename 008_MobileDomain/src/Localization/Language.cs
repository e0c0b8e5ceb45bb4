/*
 * Describes one language. RightToLeft defaults to false, so only right-to-left scripts need to set
 * it.
 */
namespace Mobile.Domain.Localization
{
    public record Language(
        string TwoLetterCode,
        string CultureName,
        string DisplayName,
        bool   RightToLeft = false) : ILanguage;
}
