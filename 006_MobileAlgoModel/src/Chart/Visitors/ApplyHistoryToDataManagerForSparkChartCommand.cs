/*
 * History command for spark charts: inserts only the open times and close prices of the first
 * _count trend bars into a spark chart data manager.
 */
using System;
using Core.Tools.Extensions;
using Mobile.AlgoModel.DataManager;
using Mobile.Domain.Chart.ChartSource;
using Mobile.Domain.ChartSource;

namespace Mobile.AlgoModel.Chart.Visitors
{
    public sealed class ApplyHistoryToDataManagerForSparkChartCommand : IChartSourceCommand
    {
        private readonly int _count;
        private readonly IMainThreadDataManagerForSparkChart _dataManager;

        public ApplyHistoryToDataManagerForSparkChartCommand(IMainThreadDataManagerForSparkChart dataManager, int count)
        {
            _dataManager = dataManager;
            _count = count;
        }

        public void Handle(TrendBarsSourceData trendBarsSourceData)
        {
            // Open, high, low and volume are not passed; the spark chart data manager receives
            // only a time and close series.
            _dataManager.InsertHistoricalOhlcTrendBars(
                trendBarsSourceData.OpenTime.GetArray(0, _count),
                trendBarsSourceData.Close.GetArray(0, _count));
        }

        /// <summary>
        /// Tick sources are not supported for spark charts; handling one throws
        /// InvalidOperationException.
        /// </summary>
        public void Handle(TicksSourceData ticksSourceData)
        {
            throw new InvalidOperationException();
        }
    }
}
