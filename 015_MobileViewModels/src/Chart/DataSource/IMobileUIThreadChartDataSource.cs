using System;
using Mobile.AlgoModel.DataManager;

namespace Mobile.ViewModels.Chart.DataSource;

public interface IMobileUIThreadChartDataSource : IUIThreadChartDataSource
{
    /// <summary>
    /// The main-thread data manager that feeds the UI-thread one; null until created. Read on the main thread.
    /// </summary>
    IMainThreadDataManager? MainThreadDataManager { get; }

    /// <summary>
    /// Raised on the main thread once MainThreadDataManager exists.
    /// </summary>
    event Action<IMainThreadDataManager> MainThreadDataManagerCreated;

    /// <summary>
    /// Asks for the page of bars before the loaded history, when the server has more.
    /// </summary>
    void LoadMoreHistory();
}
