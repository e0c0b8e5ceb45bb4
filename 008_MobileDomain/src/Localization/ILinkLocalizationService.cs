/*
 * Formats a given link so that it includes a language.
 */
namespace Mobile.Domain.Localization;

public interface ILinkLocalizationService
{
    string FormatLinkWithLanguage(string link);
}
