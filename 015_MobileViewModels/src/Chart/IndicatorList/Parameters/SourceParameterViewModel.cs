using System;
using System.Collections.Generic;
using Core.Tools.Threading.SafeFields;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart.Settings.Parameters;

namespace Mobile.ViewModels.Chart.IndicatorList.Parameters;

/// <summary>
/// The source series of an indicator (Close, Open, another indicator's line, …) by its full name,
/// picked from a drop-down of the chart's series names. A new value is handed to the setter.
/// </summary>
public sealed class SourceParameterViewModel : ViewModel, INamedParameterViewModel
{
    private readonly Action<string> _setValue;
    private readonly IThreadSafeField<string> _value;

    public SourceParameterViewModel(string value, IReadOnlyList<string> sources, string title, Action<string> setValue)
    {
        _setValue = setValue;
        Sources = sources;
        Name = title;
        _value = ThreadSafeFields.CreateMutable(this, value, OnValueChanged);
    }

    public IReadOnlyList<string> Sources { get; }

    public string Value
    {
        get => _value.Get();
        set => _value.Set(value);
    }

    public string Name { get; }

    private void OnValueChanged(string value) => _setValue(value);

    public override void Dispose()
    {
        _value.Dispose();
        base.Dispose();
    }
}
