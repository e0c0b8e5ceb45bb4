/*
 * Formats a month number as a short month string.
 */
namespace Mobile.ViewModels.Services;

public interface IShortMonthFormatService
{
    string Format(int month);
}
