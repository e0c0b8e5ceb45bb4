using System;
using System.Collections.Generic;
using System.Linq;
using Core.Tools.Threading.Asserts;
using Mobile.AlgoModel.DataManager;
using Mobile.AlgoModel.Dispatchers;
using Mobile.AlgoModel.Messages.MarketApi;
using Mobile.Domain.ChartFrames;
using Mobile.Domain.ChartSource;
using Mobile.Domain.DataSeries;
using Mobile.Domain.TickCharts;
using Mobile.Domain.TrendBars;

namespace Mobile.AlgoModel.Controllers;

/// <summary>
/// The main-thread end of an algo thread's chart data. It answers history requests with the bars of
/// the data manager (for its own symbol and period; other pairs have no bars here and get an empty
/// answer), forwards each live bar, serves the data manager's series by identity, and writes the
/// lines computed on the algo thread into the indicator series whose line type they name.
/// </summary>
public sealed class MobileChartSeriesController : IMobileChartSeriesController
{
    private readonly IMainThreadDataManager _dataManager;
    private readonly ChartFramePeriod _framePeriod;
    private readonly IndicatorDataSeries[] _indicatorDataSeries;
    private readonly HashSet<string> _loadedIdentities = new(StringComparer.CurrentCultureIgnoreCase);
    private readonly IMessageDispatcher _messageDispatcher;
    private readonly string _symbolName;

    public MobileChartSeriesController(string symbolName,
        ChartFramePeriod framePeriod,
        IMainThreadDataManager dataManager,
        IMessageDispatcher messageDispatcher,
        IEnumerable<IndicatorDataSeries> indicatorDataSeries)
    {
        ThreadAssert.IsMain();

        _symbolName = symbolName;
        _framePeriod = framePeriod;
        _dataManager = dataManager;
        _messageDispatcher = messageDispatcher;
        _indicatorDataSeries = indicatorDataSeries.ToArray();

        _messageDispatcher.Subscribe<LoadChartSourceHistoryMessage>(OnLoadChartSourceHistory);
        _messageDispatcher.Subscribe<LoadIndicatorSeriesMessage>(OnLoadIndicatorSeries);
        _messageDispatcher.Subscribe<IndicatorSeriesDataMessage>(OnIndicatorSeriesData);
        _dataManager.SingleItemChanged += OnSingleItemChanged;
    }

    public void Dispose()
    {
        ThreadAssert.IsMain();

        _messageDispatcher.Unsubscribe<LoadChartSourceHistoryMessage>(OnLoadChartSourceHistory);
        _messageDispatcher.Unsubscribe<LoadIndicatorSeriesMessage>(OnLoadIndicatorSeries);
        _messageDispatcher.Unsubscribe<IndicatorSeriesDataMessage>(OnIndicatorSeriesData);
        _dataManager.SingleItemChanged -= OnSingleItemChanged;
    }

    private void OnLoadChartSourceHistory(LoadChartSourceHistoryMessage message)
    {
        var isOwnSource = string.Equals(message.SymbolName, _symbolName, StringComparison.OrdinalIgnoreCase)
                          && _framePeriod.Equals(message.FramePeriod);

        var data = isOwnSource
            ? CreateSourceData(0, _dataManager.RecordCount)
            : CreateEmptySourceData(message.FramePeriod);

        _messageDispatcher.SendMessage(new ReloadedChartSourceDataMessage(message.SymbolName, message.FramePeriod, data));
    }

    private void OnSingleItemChanged(SingleItemChangedEventArgs args)
    {
        var index = args.Index;
        var recordCount = _dataManager.RecordCount;
        if (index < 0 || index >= recordCount)
        {
            return;
        }

        // A bar inserted before the last one moves the bars after it, so the whole source is sent
        // again; otherwise only the bar touched.
        if (args.Action == SingleItemChangedEventArgsAction.Inserting && index < recordCount - 1)
        {
            _messageDispatcher.SendMessage(new ReloadedChartSourceDataMessage(_symbolName, _framePeriod, CreateSourceData(0, recordCount)));
            index = 0;
        }
        else
        {
            _messageDispatcher.SendMessage(new UpdatedLiveChartSourceDataMessage(_symbolName, _framePeriod, CreateSourceData(index, 1)));
        }

        foreach (var identity in _loadedIdentities)
        {
            var series = FindSeries(identity);
            if (series != null)
            {
                _messageDispatcher.SendMessage(new IndicatorSeriesDataMessage(identity, index, series.GetData(index)));
            }
        }
    }

    private void OnLoadIndicatorSeries(LoadIndicatorSeriesMessage message)
    {
        var series = FindSeries(message.Identity);
        if (series != null)
        {
            _loadedIdentities.Add(message.Identity);
        }

        // Always answered, as the algo thread waits for it; an unknown series comes back empty.
        var values = series?.GetData(0) ?? Array.Empty<double>();
        _messageDispatcher.SendMessage(new IndicatorSeriesDataMessage(message.Identity, 0, values));
    }

    private void OnIndicatorSeriesData(IndicatorSeriesDataMessage message)
    {
        var series = _indicatorDataSeries.FirstOrDefault(s => s.LineType == message.Identity);
        if (series == null)
        {
            return;
        }

        var values = message.Values ?? Array.Empty<double>();

        // A few values (a live bar) are set one by one, so only they are copied on; a longer run
        // replaces the tail of the series at once.
        if (values.Length <= 2 && message.StartIndex + values.Length >= series.Count)
        {
            for (var i = 0; i < values.Length; i++)
            {
                series[message.StartIndex + i] = values[i];
            }
        }
        else
        {
            series.ReplaceData(message.StartIndex, values);
        }
    }

    private NumericDataSeries FindSeries(string identity)
    {
        var dataManagerSeries = new[]
        {
            _dataManager.Open, _dataManager.High, _dataManager.Low, _dataManager.Close, _dataManager.TickVolume, _dataManager.Ask
        };

        return dataManagerSeries.FirstOrDefault(series => string.Equals(series.Identity, identity, StringComparison.CurrentCultureIgnoreCase))
               ?? _indicatorDataSeries.FirstOrDefault(series => string.Equals(series.Identity, identity, StringComparison.CurrentCultureIgnoreCase));
    }

    private IChartSourceData CreateSourceData(int index, int count)
    {
        var openTime = _dataManager.OpenTime.Data.GetRange(index, count).ToArray();

        // The one-tick source keeps bid and ask; the data manager holds the bid as the close.
        if (IsTicks(_framePeriod))
        {
            return new TicksSourceData(openTime,
                _dataManager.Close.Data.GetRange(index, count).ToArray(),
                _dataManager.Ask.Data.GetRange(index, count).ToArray(),
                _dataManager.IsRealBid.Data.GetRange(index, count).ToArray(),
                _dataManager.IsRealAsk.Data.GetRange(index, count).ToArray());
        }

        return new TrendBarsSourceData(openTime,
            _dataManager.Open.Data.GetRange(index, count).ToArray(),
            _dataManager.High.Data.GetRange(index, count).ToArray(),
            _dataManager.Low.Data.GetRange(index, count).ToArray(),
            _dataManager.Close.Data.GetRange(index, count).ToArray(),
            _dataManager.TickVolume.Data.GetRange(index, count).ToArray());
    }

    private static IChartSourceData CreateEmptySourceData(ChartFramePeriod framePeriod)
    {
        return IsTicks(framePeriod) ? TicksSourceData.Empty : TrendBarsSourceData.Empty;
    }

    /// <summary>
    /// Matches the algo thread's storage, which keeps only the one-tick frame as ticks.
    /// </summary>
    private static bool IsTicks(ChartFramePeriod framePeriod)
    {
        return framePeriod is TickFramePeriod { Value: TickBarVolume.T1 };
    }
}
