using System;
using System.Collections.Generic;
using Mobile.Indicators.Internals;

namespace Mobile.AlgoModel.MarketApi.ChartSourceSeries;

/// <summary>
/// A price column of a chart source as the indicators see it: only the bars below the source's
/// Count can be read (so a limited count hides later bars), anything else reads NaN. Prices are
/// not writable by indicators.
/// </summary>
public sealed class SmallChartSourceDataSeries : DataSeries
{
    private readonly ISmallChartSource _chartSource;
    private readonly IList<double> _values;

    public SmallChartSourceDataSeries(ISmallChartSource chartSource, IList<double> values)
    {
        _chartSource = chartSource;
        _values = values;
    }

    public double this[int index]
    {
        get => index >= 0 && index < _chartSource.Count && index < _values.Count ? _values[index] : double.NaN;
        set => throw new NotSupportedException("Price series of a chart source are read-only.");
    }
}
