/*
 * Exposes whether the chart grid is shown by reading the UI-thread value of the chart's grid
 * option context, and raises ShowGrid whenever that context reports a change on the UI thread.
 */
using Core.Container;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart.Context;

namespace Mobile.ViewModels.Chart.Panels;

[Export(InstanceKind.PerDependency, typeof(IChartOptionsViewModel))]
public sealed class ChartOptionsViewModel : ViewModel, IChartOptionsViewModel
{
    private readonly IChartContext _chartContext;

    public ChartOptionsViewModel(IChartContext chartContext)
    {
        _chartContext = chartContext;
        _chartContext.ThreadSafeChartContext.ChartGridOptionContext.ChangedInUiThread += OnGridOptionChanged;
    }

    public bool ShowGrid => _chartContext.ThreadSafeChartContext.ChartGridOptionContext.UiThreadValue;

    private void OnGridOptionChanged() => RaisePropertyChanged(nameof(ShowGrid));

    public override void Dispose()
    {
        // Unhooks the handler so the chart context no longer calls into a disposed view model.
        _chartContext.ThreadSafeChartContext.ChartGridOptionContext.ChangedInUiThread -= OnGridOptionChanged;
        base.Dispose();
    }
}
