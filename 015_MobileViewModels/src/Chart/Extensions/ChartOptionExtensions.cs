/*
 * Helpers for ChartOption flag values: test whether a flag is set, map a single option to its
 * localized label, and add a flag only when a condition holds.
 */
using System;
using Mobile.Domain.Chart;
using Mobile.LocalizedStrings;

namespace Mobile.ViewModels.Chart.Extensions;

public static class ChartOptionExtensions
{
    /// <summary>
    /// True when any bit of flag is present, so a multi-bit flag counts as set even on a partial
    /// match.
    /// </summary>
    public static bool HasBitFlag(this ChartOption chartOption, ChartOption flag) => (chartOption & flag) != 0;

    public static string ToDisplayName(this ChartOption chartOption)
    {
        // Only the two listed single options have labels; any other value, including a combination
        // of flags, throws.
        return chartOption switch
        {
            ChartOption.ManualDrawingAccessEnabled => MobileStrings.ManualDrawing,
            ChartOption.AlertsVibrationEnabled => MobileStrings.AlertsSettingsTabView_Vibration,
            _ => throw new ArgumentOutOfRangeException(nameof(chartOption), chartOption, null)
        };
    }

    public static ChartOption AddFlagIfNeeded(this ChartOption chartOptions, ChartOption flag, bool shouldAddFlag)
    {
        if (!shouldAddFlag)
        {
            return chartOptions;
        }

        return chartOptions | flag;
    }
}
