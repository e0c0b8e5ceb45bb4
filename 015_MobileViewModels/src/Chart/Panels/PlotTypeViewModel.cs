/*
 * Exposes the chart's current plot type as a bindable property. The constructor subscribes to the
 * shared context's UI-thread change event, each change is re-raised as a notification for
 * PlotType, and Dispose removes the subscription.
 */
using System.ComponentModel;
using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain.Chart;
using Mobile.ViewModels.Chart.FullScreenChart;

namespace Mobile.ViewModels.Chart.Panels;

[Export(InstanceKind.Transient, new[] { typeof(IPlotTypeViewModel) })]
public class PlotTypeViewModel : IPlotTypeViewModel, INotifyPropertyChanged, IDisposable
{
    private readonly IThreadSafeChartContext _threadSafeChartContext;

    public PlotTypeViewModel(IThreadSafeChartContext threadSafeChartContext)
    {
        _threadSafeChartContext = threadSafeChartContext;
        // The context's event now holds a reference to this instance until Dispose runs.
        _threadSafeChartContext.ChartPlotTypeContext.ChangedInUiThread += OnPlotTypeChanged;
    }

    // Nothing is cached, so readers reacting to the notification get the context's latest
    // UI-thread value.
    public ChartPlotType PlotType => _threadSafeChartContext.ChartPlotTypeContext.UiThreadValue;

    public event PropertyChangedEventHandler? PropertyChanged;

    private void OnPlotTypeChanged()
    {
        PropertyChanged.Raise(this, nameof(PlotType));
    }

    public void Dispose()
    {
        // Without this the context keeps this instance alive and keeps raising its notifications.
        _threadSafeChartContext.ChartPlotTypeContext.ChangedInUiThread -= OnPlotTypeChanged;
    }
}
