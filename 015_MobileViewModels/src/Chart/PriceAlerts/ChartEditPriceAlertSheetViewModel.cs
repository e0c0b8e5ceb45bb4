using Core.Container;
using Mobile.Domain.Context;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart.FullScreenChart;

namespace Mobile.ViewModels.Chart.PriceAlerts;

/// <summary>
/// The full-screen chart's sheet for editing the price alert selected on the chart; its interface asks for no
/// members of its own (the chart's price-alert tools panel opens and closes it).
/// </summary>
[Export(InstanceKind.PerDependency, typeof(IChartEditPriceAlertSheetViewModel))]
public sealed class ChartEditPriceAlertSheetViewModel : ViewModel, IChartEditPriceAlertSheetViewModel
{
    public ChartEditPriceAlertSheetViewModel(IThreadSafeChartContext threadSafeChartContext, ISymbolContext symbolContext)
    {
    }
}
