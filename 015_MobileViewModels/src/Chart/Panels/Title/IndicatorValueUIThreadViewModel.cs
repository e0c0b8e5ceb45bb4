/*
 * Shows one indicator line's value for the current bar in a panel title, formatted with the
 * panel's scale precision and colored with the line's color. DisplayValue is computed on each read
 * rather than stored. The subscriptions to current-bar changes, series updates and line updates
 * only raise a property change so that bindings read it again. Dispose removes those
 * subscriptions.
 */
using Core.Tools.System;
using Mobile.AlgoModel;
using Mobile.Domain.DataSeries;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart.Panels.ScalePrecision;
using Mobile.ViewModels.Chart.Services;

namespace Mobile.ViewModels.Chart.Panels.Title;

public class IndicatorValueUIThreadViewModel : ViewModel, IIndicatorValueUIThreadViewModel
{
    private readonly ICurrentBarUIThreadService _currentBarUIThreadService;
    private readonly IndicatorDataSeries _dataSeries;
    private readonly IUIThreadLine _line;
    private readonly IScalePrecisionValueSource _scalePrecisionValueSource;

    public IndicatorValueUIThreadViewModel(
        IUIThreadLine line,
        IndicatorDataSeries dataSeries,
        IScalePrecisionValueSource scalePrecisionValueSource,
        ICurrentBarUIThreadService currentBarUIThreadService)
    {
        _line = line;
        _dataSeries = dataSeries;
        _scalePrecisionValueSource = scalePrecisionValueSource;
        _currentBarUIThreadService = currentBarUIThreadService;

        _currentBarUIThreadService.Changed += RaiseDisplayValueChanged;
        _dataSeries.ValueChanged += OnValueChanged;
        _dataSeries.AllValuesChanged += OnAllValuesChanged;
        _line.Updated += OnLineUpdated;
    }

    /// <summary>
    /// Fixed at true; nothing in this class changes it.
    /// </summary>
    public bool IsVisible { get; } = true;

    public Argb Argb => _line.LineParameters.Argb;

    public string DisplayValue
    {
        get
        {
            var value = GetValueToDisplay();
            // Builds a fixed-point format from the precision. A precision of 3 gives "f3", so
            // 1.23456 displays as 1.235 with the current culture's decimal separator.
            var format = $"f{_scalePrecisionValueSource.Value}";
            return value.ToString(format);
        }
    }

    /// <summary>
    /// Uses the bar at the current index, or the series' last value when the current bar service
    /// has no index.
    /// </summary>
    private double GetValueToDisplay()
    {
        int? index = _currentBarUIThreadService.Index;
        
        if (index != null)
            return _dataSeries[index.Value];
        
        return _dataSeries.LastValue;
    }

    private void OnAllValuesChanged(WritableDataSeries<double> dataSeries) => RaiseDisplayValueChanged();

    private void OnLineUpdated() => RaiseDisplayValueChanged();

    private void OnValueChanged(WritableDataSeries<double> dataSeries, int startIndex) =>
        RaiseDisplayValueChanged();

    private void RaiseDisplayValueChanged() => RaisePropertyChanged(nameof(DisplayValue));

    public override void Dispose()
    {
        _dataSeries.ValueChanged -= OnValueChanged;
        _dataSeries.AllValuesChanged -= OnAllValuesChanged;
        _currentBarUIThreadService.Changed -= RaiseDisplayValueChanged;
        _line.Updated -= OnLineUpdated;
        base.Dispose();
    }
}
