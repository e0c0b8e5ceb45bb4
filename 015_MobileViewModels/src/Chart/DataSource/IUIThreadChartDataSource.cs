using System;
using Mobile.Domain.Chart.ChartSource;
using Mobile.Domain.ChartFrames;

namespace Mobile.ViewModels.Chart.DataSource;

/// <summary>
/// Loads a chart's bars into its UI-thread data manager and keeps them current. IsReady turns true
/// once loading may start; IsHistoryLoaded once the history is in.
/// </summary>
public interface IUIThreadChartDataSource : IDisposable
{
    bool IsReady { get; }

    bool IsHistoryLoaded { get; }

    /// <summary>
    /// The last loading error, or null.
    /// </summary>
    ChartSourceErrorType? Error { get; }

    void Load(string symbolName, ChartFramePeriod chartFramePeriod);

    event Action IsReadyChanged;

    event Action IsHistoryLoadedChanged;

    event Action ErrorUpdated;
}
