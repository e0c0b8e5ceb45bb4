using System;
using System.Collections.Generic;
using System.Linq;
using Core.Tools.Threading.SafeFields;
using Mobile.Indicators.Internals;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart.Settings.Parameters;

namespace Mobile.ViewModels.Chart.IndicatorList.Parameters;

/// <summary>
/// The moving-average type of an indicator, picked from a drop-down. A new value is handed to the
/// setter the indicator's settings gave.
/// </summary>
public sealed class MovingAverageParameterViewModel : ViewModel, INamedParameterViewModel
{
    private readonly Action<MovingAverageType> _setValue;
    private readonly IThreadSafeField<MovingAverageType> _value;

    public MovingAverageParameterViewModel(MovingAverageType value, string title, Action<MovingAverageType> setValue)
    {
        _setValue = setValue;
        Name = title;
        _value = ThreadSafeFields.CreateMutable(this, value, OnValueChanged);
    }

    /// <summary>
    /// Aliases (Vidya, HullMovingAverage, …) share a value with another member, so each type is
    /// offered once.
    /// </summary>
    public IReadOnlyList<MovingAverageType> MovingAverageTypes { get; } =
        Enum.GetValues<MovingAverageType>().Distinct().ToArray();

    public MovingAverageType Value
    {
        get => _value.Get();
        set => _value.Set(value);
    }

    public string Name { get; }

    private void OnValueChanged(MovingAverageType value) => _setValue(value);

    public override void Dispose()
    {
        _value.Dispose();
        base.Dispose();
    }
}
