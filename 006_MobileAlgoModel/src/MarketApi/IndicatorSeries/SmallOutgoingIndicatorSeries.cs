using System;
using System.Collections.Generic;
using Core.Tools.Extensions;
using Mobile.AlgoModel.Indicator;

namespace Mobile.AlgoModel.MarketApi.IndicatorSeries;

/// <summary>
/// A series an indicator writes. A series that belongs to an indicator wrapper lets the wrapper
/// calculate up to the current bar before a value is read, so a nested indicator is computed on
/// demand. A named series (a line of the root indicator) has its name as identity; any other gets
/// a new unique one.
/// </summary>
public sealed class SmallOutgoingIndicatorSeries : ISmallOutgoingIndicatorSeries
{
    private readonly ISmallIndicatorWrapper _indicatorWrapper;
    private readonly List<double> _values = new();

    public SmallOutgoingIndicatorSeries()
        : this(Guid.NewGuid().ToString(), null)
    {
    }

    public SmallOutgoingIndicatorSeries(ISmallIndicatorWrapper indicatorWrapper)
        : this(Guid.NewGuid().ToString(), indicatorWrapper)
    {
    }

    public SmallOutgoingIndicatorSeries(string name, ISmallIndicatorWrapper indicatorWrapper)
    {
        Identity = name;
        _indicatorWrapper = indicatorWrapper;
    }

    public string Identity { get; }

    public event Action<ISmallIndicatorSeriesBase, int> Changed;

    public double this[int index]
    {
        get
        {
            // The wrapper guards against re-entry, so reading its own values while it calculates
            // does not recurse.
            _indicatorWrapper?.Calculate();
            return index >= 0 && index < _values.Count ? _values[index] : double.NaN;
        }
        set
        {
            if (index < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(index), index, null);
            }

            while (_values.Count <= index)
            {
                _values.Add(double.NaN);
            }

            _values[index] = value;
            Changed.Raise(this, index);
        }
    }

    public double[] GetChanges(int startIndex)
    {
        if (startIndex < 0)
        {
            startIndex = 0;
        }

        return startIndex >= _values.Count
            ? Array.Empty<double>()
            : _values.GetRange(startIndex, _values.Count - startIndex).ToArray();
    }
}
