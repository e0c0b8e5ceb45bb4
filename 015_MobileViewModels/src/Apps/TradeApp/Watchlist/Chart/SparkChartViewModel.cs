using Core.Container;
using Mobile.AlgoModel.Chart;
using Mobile.Domain.ChartFrames;
using Mobile.Domain.DataSeries;
using Mobile.Domain.Watchlist;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Persistence;

namespace Mobile.ViewModels.Apps.TradeApp.Watchlist.Chart;

/// <summary>
/// The spark chart of a watchlist row: the closes of the symbol's last trend bars of the period chosen in the
/// settings (an hour of minutes, a day of half hours or a week of three hours), loaded from the trading server and
/// kept live. Until they arrive it shows the points cached for the symbol. It rises when the newest close is above
/// the oldest.
/// </summary>
[Export(typeof(ISparkChartViewModel), Kind = InstanceKind.PerDependency)]
public sealed class SparkChartViewModel : ViewModel, ISparkChartViewModel
{
    private readonly IWatchlistSymbolWrapper _wrapper;
    private readonly ISparkChartSettingsStorage _settingsStorage;
    private readonly ISparkChartsCachedDataStorage _cachedDataStorage;
    private readonly IMainThreadChartDataSourceForSparkChart _dataSource;
    private double[] _points = [];

    public SparkChartViewModel(IWatchlistSymbolWrapper wrapper, IMainThreadChartDataSourceFactory chartDataSourceFactory,
        ISparkChartSettingsStorage settingsStorage, ISparkChartsCachedDataStorage cachedDataStorage)
    {
        _wrapper = wrapper;
        _settingsStorage = settingsStorage;
        _cachedDataStorage = cachedDataStorage;
        _dataSource = chartDataSourceFactory.CreateForSparkChart();

        var dataManager = _dataSource.DataManager;
        dataManager.HistoryLoaded += OnHistoryLoaded;
        dataManager.Close.ValueChanged += OnCloseChanged;
        dataManager.Close.AllValuesChanged += OnAllClosesChanged;
        _wrapper.SymbolItemChanged += Load;
        _settingsStorage.Changed += Load;

        Load();
    }

    public IReadOnlyList<double> Points => _points;

    public SparkChartDirectionType DirectionType => !HasData || _points[^1] == _points[0]
        ? SparkChartDirectionType.Neutral
        : _points[^1] > _points[0] ? SparkChartDirectionType.Positive : SparkChartDirectionType.Negative;

    public bool HasData => _points.Length > 1;

    private string SymbolName => _wrapper.WatchlistSymbolItem.Name;

    private void Load()
    {
        SetPoints(_cachedDataStorage.GetSparkChartPoints(SymbolName));
        var period = new StandardTimeFramePeriod(_settingsStorage.SparkChartPeriod.GetTimeFrame());
        _ = _dataSource.Load(SymbolName, period);
    }

    private void OnHistoryLoaded(Mobile.AlgoModel.DataManager.IMainThreadDataManagerForSparkChart dataManager) => TakeCloses(true);

    private void OnCloseChanged(WritableDataSeries<double> series, int index) => TakeCloses(false);

    private void OnAllClosesChanged(WritableDataSeries<double> series) => TakeCloses(false);

    /// <summary>
    /// The last closes, as many as the period shows; once the history is in they also replace the symbol's cache.
    /// </summary>
    private void TakeCloses(bool updateCache)
    {
        var dataManager = _dataSource.DataManager;
        if (!dataManager.IsHistoryLoaded || dataManager.RecordCount == 0)
        {
            return;
        }

        var count = Math.Min(_settingsStorage.SparkChartPeriod.GetPointsCount(), dataManager.Close.Count);
        var closes = dataManager.Close.GetData(dataManager.Close.Count - count);
        SetPoints(closes);
        if (updateCache)
        {
            _cachedDataStorage.SetSparkChartPoints(SymbolName, closes);
        }
    }

    private void SetPoints(double[] points)
    {
        if (_points.SequenceEqual(points))
        {
            return;
        }

        _points = points;
        RaisePropertyChanged(nameof(Points));
        RaisePropertyChanged(nameof(DirectionType));
        RaisePropertyChanged(nameof(HasData));
    }

    public override void Dispose()
    {
        var dataManager = _dataSource.DataManager;
        dataManager.HistoryLoaded -= OnHistoryLoaded;
        dataManager.Close.ValueChanged -= OnCloseChanged;
        dataManager.Close.AllValuesChanged -= OnAllClosesChanged;
        _wrapper.SymbolItemChanged -= Load;
        _settingsStorage.Changed -= Load;
        _dataSource.Dispose();
        base.Dispose();
    }
}
