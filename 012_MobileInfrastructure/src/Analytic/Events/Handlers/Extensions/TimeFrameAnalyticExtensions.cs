using Mobile.Domain.ChartFrames;

namespace Mobile.Infrastructure.Analytic.Events.Handlers.Extensions;

public static class TimeFrameAnalyticExtensions
{
    /// <summary>
    /// The chart period as analytics name it: the period's short name without the zero-width
    /// spaces the labels use for wrapping, e.g. "m5", "HH1", "Re10".
    /// </summary>
    public static string ToAnalyticString(this ChartFramePeriod chartFramePeriod) =>
        chartFramePeriod?.ToShortName().Replace("\u200B", string.Empty);
}
