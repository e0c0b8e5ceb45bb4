using Core.Tools.System;
using Mobile.Domain.Chart;

namespace Mobile.ViewModels.Chart.Colors.Persistence;

/// <summary>
/// The chart colours the user changed, for one theme.
/// </summary>
public interface IChartColorsPersistenceService
{
    void SaveColor(ChartColorParameter parameter, Argb color);

    /// <summary>
    /// Null when the user never changed this colour.
    /// </summary>
    Argb? GetColor(ChartColorParameter parameter);
}
