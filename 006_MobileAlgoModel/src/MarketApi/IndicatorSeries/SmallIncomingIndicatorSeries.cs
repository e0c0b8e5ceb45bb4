using System;
using System.Collections.Generic;
using Core.Tools.Extensions;

namespace Mobile.AlgoModel.MarketApi.IndicatorSeries;

/// <summary>
/// A series that comes from the main-thread side (a source series of an indicator), aligned with
/// the bars of its chart source: bars beyond the source's Count read NaN. Only updates from the
/// main-thread side change it.
/// </summary>
public sealed class SmallIncomingIndicatorSeries : ISmallIndicatorSeriesBase
{
    private readonly ISmallChartSource _chartSource;
    private readonly List<double> _values = new();

    public SmallIncomingIndicatorSeries(ISmallChartSource chartSource)
    {
        _chartSource = chartSource;
    }

    public event Action<ISmallIndicatorSeriesBase, int> Changed;

    public double this[int index]
    {
        get => index >= 0 && index < _chartSource.Count && index < _values.Count ? _values[index] : double.NaN;
        set => throw new NotSupportedException("An incoming series is written by the main-thread side only.");
    }

    /// <summary>
    /// Replaces the values from index on with values (the series then ends with the last of them)
    /// and reports index as the first changed bar.
    /// </summary>
    public void Update(int index, double[] values)
    {
        if (index < 0)
        {
            throw new ArgumentOutOfRangeException(nameof(index), index, null);
        }

        while (_values.Count < index)
        {
            _values.Add(double.NaN);
        }

        if (_values.Count > index)
        {
            _values.RemoveRange(index, _values.Count - index);
        }

        _values.AddRange(values ?? Array.Empty<double>());
        Changed.Raise(this, index);
    }
}
