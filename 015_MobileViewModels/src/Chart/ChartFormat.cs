/*
 * Chart date-time format: 24-hour hours and minutes, then day, month and a four-digit year,
 * separated by dots.
 */
namespace Mobile.ViewModels.Chart;

public static class ChartFormat
{
    public const string FormatString = "HH:mm dd.MM.yyyy";
}
