using Core.Tools.Extensions;
using Mobile.Domain.Chart;
using Mobile.Domain.TickData;

namespace Mobile.Infrastructure.Server.ChartSource.Ticks;

/// <summary>
/// Loads a LoadTickDataTask through its own tick data provider, one calendar day at a time from EndTime backwards,
/// until Count ticks are gathered, the day reaches FromTimestamp, or a week of days brings no tick. Loaded gives the
/// last Count ticks in ascending order and the start of the earliest day searched.
/// </summary>
[Export(InstanceKind.InstancePerDependency, typeof(IHistoricalTicksProvider))]
public class HistoricalTicksProvider : IHistoricalTicksProvider
{
    private const int MaxDaysWithoutTicks = 7;

    private readonly IGetTickDataViaTcpProvider _tickDataProvider;
    private readonly List<ITickData> _ticks = new();

    private LoadTickDataTask? _task;
    private DateTime _end;
    private int _daysWithoutTicks;

    public HistoricalTicksProvider(IGetTickDataViaTcpProvider tickDataProvider)
    {
        _tickDataProvider = tickDataProvider;
        _tickDataProvider.Loaded += OnDayLoaded;
        _tickDataProvider.LoadingError += OnLoadingError;
    }

    public event Action<IHistoricalTicksProvider, ITickData[], DateTime> Loaded;

    public void GetTickData(LoadTickDataTask task)
    {
        _task = task;
        _ticks.Clear();
        _end = task.EndTime;
        _daysWithoutTicks = 0;
        _tickDataProvider.GetTickData(_end, task.Symbol, task.QuoteType);
    }

    public void StopLoading()
    {
        _task = null;
        _tickDataProvider.StopLoading();
    }

    private void OnDayLoaded(IGetTickDataViaTcpProvider provider, ITickData[] ticks)
    {
        if (_task == null)
        {
            return;
        }

        var dayStart = _end.Date;
        var dayTicks = ticks
            .Where(tick => tick.DateTime <= _end && (_task.FromTimestamp == null || tick.DateTime >= _task.FromTimestamp))
            .ToList();
        _ticks.InsertRange(0, dayTicks);
        _daysWithoutTicks = dayTicks.Count == 0 ? _daysWithoutTicks + 1 : 0;

        if (_ticks.Count >= _task.Count || dayStart <= _task.FromTimestamp || _daysWithoutTicks == MaxDaysWithoutTicks)
        {
            RaiseLoaded(dayStart);
            return;
        }

        _end = dayStart.AddMilliseconds(-1);
        _tickDataProvider.GetTickData(_end, _task.Symbol, _task.QuoteType);
    }

    /// <summary>
    /// The promise waiting for this side has no failure to be told of; it gets the ticks gathered so far.
    /// </summary>
    private void OnLoadingError(IGetTickDataViaTcpProvider provider)
    {
        if (_task != null)
        {
            RaiseLoaded(_end.Date);
        }
    }

    private void RaiseLoaded(DateTime loadedFrom)
    {
        var ticks = _ticks.Skip(Math.Max(0, _ticks.Count - _task.Count)).ToArray();
        _task = null;
        _ticks.Clear();
        Loaded.Raise(this, ticks, loadedFrom);
    }
}
