using Core.Container;
using Mobile.Domain.Context;
using Mobile.Domain.Drawings;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart.FullScreenChart;

namespace Mobile.ViewModels.Chart.PriceAlerts;

/// <summary>
/// The full-screen chart's sheet for creating a price alert on the chart's symbol; its interface asks for no
/// members of its own.
/// </summary>
[Export(InstanceKind.PerDependency, typeof(IChartCreatePriceAlertSheetViewModel))]
public sealed class ChartCreatePriceAlertSheetViewModel : ViewModel, IChartCreatePriceAlertSheetViewModel
{
    public ChartCreatePriceAlertSheetViewModel(IThreadSafeChartContext threadSafeChartContext, ISymbolContext symbolContext,
        IMainThreadDrawingRepository mainThreadDrawingRepository)
    {
    }
}
