using Mobile.Domain.Context;
using Mobile.ViewModels.Chart.FullScreenChart;
using Mobile.ViewModels.Services.Navigation.CloseScreen;

namespace Mobile.ViewModels.Chart.Targets.Bbsp.ChartSheets;

public interface IBbspTargetChartSheetViewModelFactory<TContentViewModel>
{
    /// <summary>
    /// sheetKind is the sheet this view model stands for in the chart's selected sheet context.
    /// </summary>
    IBbspTargetChartSheetViewModel<TContentViewModel> Create(ChartSheetKind sheetKind, IThreadSafeChartContext threadSafeChartContext, ISymbolContext symbolContext, ICloseScreenService closeScreenService);
}
