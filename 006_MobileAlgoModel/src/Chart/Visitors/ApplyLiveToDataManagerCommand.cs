/*
 * Command that appends the newest _count items of a chart source to a main-thread data manager as
 * live bars. Trend bars are added with OHLC values and volume converted to long; ticks are added
 * with bid, ask and their IsReal flags. When the source has no more items than _count, the command
 * logs the last source item and the data manager's last open time, reports a developer error, and
 * adds nothing.
 */
using System;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Extensions;
using Mobile.AlgoModel.DataManager;
using Mobile.Domain.Chart.ChartSource;
using Mobile.Domain.ChartSource;

namespace Mobile.AlgoModel.Chart.Visitors
{
    public class ApplyLiveToDataManagerCommand : IChartSourceCommand
    {
        private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(ApplyLiveToDataManagerCommand));
        private readonly int _count;
        private readonly IMainThreadDataManager _dataManager;

        public ApplyLiveToDataManagerCommand(IMainThreadDataManager dataManager, int count)
        {
            _dataManager = dataManager;
            _count = count;
        }

        public void Handle(TrendBarsSourceData trendBarsSourceData)
        {
            // Example: Count 100 with _count 3 adds indices 97 to 99. Count 3 with _count 3 gives
            // 0, so nothing is added and the difference is logged instead.
            if (trendBarsSourceData.Count - _count <= 0)
            {
                var lastDataFromSource = trendBarsSourceData.GetLastDataForLog();
                // ^1 reads the last open time; an empty data manager is logged as "empty" so that
                // no empty list is indexed.
                var lastDataFromDataManager = _dataManager.OpenTime.Count <= 0 ? "empty" : _dataManager.OpenTime[^1].ToString();

                _logger.Warn($"lastDataFromSource: {lastDataFromSource}, lastDataFromDataManager: {lastDataFromDataManager}");
                _logger.DevError($"TrendBarsSourceData.Count - _count <= 0, trendBarsSourceData.Count: {trendBarsSourceData.Count}, _count: {_count}");

                return;
            }

            for (var i = trendBarsSourceData.Count - _count; i < trendBarsSourceData.Count; i++)
            {
                // Volume is converted to long because AddLiveTrendBarOhlc takes it in that form.
                _dataManager.AddLiveTrendBarOhlc(trendBarsSourceData.OpenTime[i], trendBarsSourceData.Open[i],
                    trendBarsSourceData.High[i], trendBarsSourceData.Low[i], trendBarsSourceData.Close[i], (long)trendBarsSourceData.Volume[i]);
            }
        }

        public void Handle(TicksSourceData ticksSourceData)
        {
            // The same rule as for trend bars: the source must hold more items than _count, or the
            // command only logs.
            if (ticksSourceData.Count - _count <= 0)
            {
                var lastDataFromSource = ticksSourceData.GetLastDataForLog();
                var lastDataFromDataManager = _dataManager.OpenTime.Count <= 0 ? "empty" : _dataManager.OpenTime[^1].ToString();

                _logger.Warn($"lastDataFromSource: {lastDataFromSource}, lastDataFromDataManager: {lastDataFromDataManager}");
                _logger.DevError($"TicksSourceData.Count - _count <= 0, ticksSourceData.Count: {ticksSourceData.Count}, _count: {_count}");

                return;
            }

            // Example: Count 50 with _count 1 appends only index 49, the newest tick.
            for (var i = ticksSourceData.Count - _count; i < ticksSourceData.Count; i++)
            {
                _dataManager.AddLiveTrendBarBidAsk(ticksSourceData.OpenTime[i], ticksSourceData.Bid[i],
                    ticksSourceData.IsRealBid[i], ticksSourceData.Ask[i], ticksSourceData.IsRealAsk[i]);
            }
        }
    }
}
