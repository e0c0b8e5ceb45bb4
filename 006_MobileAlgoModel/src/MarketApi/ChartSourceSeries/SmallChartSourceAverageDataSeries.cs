using System;
using System.Collections.Generic;
using System.Linq;
using Mobile.Indicators.Internals;

namespace Mobile.AlgoModel.MarketApi.ChartSourceSeries;

/// <summary>
/// The mean of other series of the same source at each bar, e.g. (high + low) / 2 for the median
/// price. A series listed twice weighs twice. Bars outside the source's Count read NaN.
/// </summary>
public sealed class SmallChartSourceAverageDataSeries : DataSeries
{
    private readonly ISmallChartSource _chartSource;
    private readonly DataSeries[] _series;

    public SmallChartSourceAverageDataSeries(ISmallChartSource chartSource, IEnumerable<DataSeries> series)
    {
        _chartSource = chartSource;
        _series = series.ToArray();
    }

    public double this[int index]
    {
        get
        {
            if (index < 0 || index >= _chartSource.Count || _series.Length == 0)
            {
                return double.NaN;
            }

            var sum = 0d;
            foreach (var series in _series)
            {
                sum += series[index];
            }

            return sum / _series.Length;
        }
        set => throw new NotSupportedException("Price series of a chart source are read-only.");
    }
}
