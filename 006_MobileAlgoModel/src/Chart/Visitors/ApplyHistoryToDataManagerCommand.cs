/*
 * Command that copies the first _count items of a chart source into a main-thread data manager as
 * historical data. Trend bar sources supply open time, OHLC and volume columns. Tick sources
 * supply open time, bid and ask values, and their IsReal flags. Each handler is wrapped in a trace
 * measurement named after the source type.
 */
using Core.Tools.Extensions;
using Core.Tools.Performance;
using Mobile.AlgoModel.DataManager;
using Mobile.Domain.Chart.ChartSource;
using Mobile.Domain.ChartSource;

namespace Mobile.AlgoModel.Chart.Visitors
{
    public class ApplyHistoryToDataManagerCommand : IChartSourceCommand
    {
        private readonly int _count;
        private readonly IMainThreadDataManager _dataManager;

        /// <summary>
        /// count is the number of items taken from index 0. MainThreadChartDataSource passes the
        /// token's Count for a full reload and historyDataCount for later history.
        /// </summary>
        public ApplyHistoryToDataManagerCommand(IMainThreadDataManager dataManager, int count)
        {
            _dataManager = dataManager;
            _count = count;
        }

        public void Handle(TrendBarsSourceData trendBarsSourceData)
        {
            using (SystemTrace.Measure(nameof(TrendBarsSourceData)))
            {
                // Every column is sliced with the same range, 0 to _count, so the arrays stay
                // aligned by index.
                _dataManager.InsertHistoricalOhlcTrendBars(
                    trendBarsSourceData.OpenTime.GetArray(0, _count),
                    trendBarsSourceData.Open.GetArray(0, _count),
                    trendBarsSourceData.High.GetArray(0, _count),
                    trendBarsSourceData.Low.GetArray(0, _count),
                    trendBarsSourceData.Close.GetArray(0, _count),
                    trendBarsSourceData.Volume.GetArray(0, _count));
            }
        }

        public void Handle(TicksSourceData ticksSourceData)
        {
            using (SystemTrace.Measure(nameof(TicksSourceData)))
            {
                // Bid and ask are passed with their IsReal flags, each column sliced over the same
                // range.
                _dataManager.InsertHistoricalBidAskTrendBars(
                    ticksSourceData.OpenTime.GetArray(0, _count),
                    ticksSourceData.Bid.GetArray(0, _count),
                    ticksSourceData.IsRealBid.GetArray(0, _count),
                    ticksSourceData.Ask.GetArray(0, _count),
                    ticksSourceData.IsRealAsk.GetArray(0, _count));
            }
        }
    }
}
