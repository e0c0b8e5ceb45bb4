using System;
using Mobile.Indicators.Internals;

namespace Mobile.AlgoModel.MarketApi.ChartSourceSeries;

/// <summary>
/// A column whose every bar has the same value (e.g. the tick volume of renko and range bars);
/// bars outside the source's Count read NaN.
/// </summary>
public sealed class SmallChartSourceFixedValueDataSeries : DataSeries
{
    private readonly ISmallChartSource _chartSource;
    private readonly double _value;

    public SmallChartSourceFixedValueDataSeries(ISmallChartSource chartSource, double value)
    {
        _chartSource = chartSource;
        _value = value;
    }

    public double this[int index]
    {
        get => index >= 0 && index < _chartSource.Count ? _value : double.NaN;
        set => throw new NotSupportedException("Price series of a chart source are read-only.");
    }
}
