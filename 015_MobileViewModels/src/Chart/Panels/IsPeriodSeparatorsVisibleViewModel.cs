/*
 * Exposes the chart's period-separators option as a bindable Value. Each get reads the option's
 * current UI-thread value, and every UI-thread change of the option raises PropertyChanged for
 * Value.
 */
using Core.Container;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart.Context;

namespace Mobile.ViewModels.Chart.Panels;

[Export(InstanceKind.PerDependency, typeof(IIsPeriodSeparatorsVisibleViewModel))]
public sealed class IsPeriodSeparatorsVisibleViewModel : ViewModel, IIsPeriodSeparatorsVisibleViewModel
{
    private readonly IChartContext _chartContext;

    public IsPeriodSeparatorsVisibleViewModel(IChartContext chartContext)
    {
        _chartContext = chartContext;
        // This handler is removed in Dispose. Without that, the option context would keep this
        // view model reachable.
        _chartContext.ThreadSafeChartContext.ChartPeriodSeparatorsOptionContext.ChangedInUiThread += OnOptionChanged;
    }

    public bool Value => _chartContext.ThreadSafeChartContext.ChartPeriodSeparatorsOptionContext.UiThreadValue;

    private void OnOptionChanged() => RaisePropertyChanged(nameof(Value));

    public override void Dispose()
    {
        _chartContext.ThreadSafeChartContext.ChartPeriodSeparatorsOptionContext.ChangedInUiThread -= OnOptionChanged;
        base.Dispose();
    }
}
