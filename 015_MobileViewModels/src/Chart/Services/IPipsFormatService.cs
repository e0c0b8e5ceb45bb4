/*
 * Formats a nullable pip count with a title, using the symbol's digits info.
 */
using Mobile.ViewModels.Localization;
using Mobile.Domain.Symbols;

namespace Mobile.ViewModels.Chart.Services
{
    public interface IPipsFormatService
    {
        string FormatPipsWithTitle(DigitsInfo digitsInfo, decimal? pips);
    }
}
