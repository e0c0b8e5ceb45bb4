/*
 * Live command for spark charts: appends the newest _count trend bars to a spark chart data
 * manager and rejects tick sources.
 */
using System;
using Core.Tools.Extensions;
using Mobile.AlgoModel.DataManager;
using Mobile.Domain.Chart.ChartSource;
using Mobile.Domain.ChartSource;

namespace Mobile.AlgoModel.Chart.Visitors
{
    public sealed class ApplyLiveToDataManagerForSparkChartCommand : IChartSourceCommand
    {
        private readonly int _count;
        private readonly IMainThreadDataManagerForSparkChart _dataManager;

        public ApplyLiveToDataManagerForSparkChartCommand(IMainThreadDataManagerForSparkChart dataManager, int count)
        {
            _dataManager = dataManager;
            _count = count;
        }

        /// <summary>
        /// Example: Count 10 with _count 2 adds indices 8 and 9; Count 2 with _count 5 adds indices
        /// 0 and 1. Unlike ApplyLiveToDataManagerCommand, nothing is logged.
        /// </summary>
        public void Handle(TrendBarsSourceData trendBarsSourceData)
        {
            // A _count larger than Count is clamped, so the start index is never negative.
            for (var i = Math.Max(0, trendBarsSourceData.Count - _count); i < trendBarsSourceData.Count; i++)
            {
                // All OHLC values and volume are passed, with volume converted to long.
                _dataManager.AddLiveTrendBarOhlc(trendBarsSourceData.OpenTime[i],
                    trendBarsSourceData.Open[i], trendBarsSourceData.High[i], trendBarsSourceData.Low[i],
                    trendBarsSourceData.Close[i], (long)trendBarsSourceData.Volume[i]);
            }
        }

        /// <summary>
        /// Tick sources are not supported here; handling one throws InvalidOperationException.
        /// </summary>
        public void Handle(TicksSourceData ticksSourceData)
        {
            throw new InvalidOperationException();
        }
    }
}
