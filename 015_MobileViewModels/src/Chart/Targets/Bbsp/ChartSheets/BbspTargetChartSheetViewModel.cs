using Core.Container;
using Mobile.Domain.Context;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart.FullScreenChart;
using Mobile.ViewModels.Services.Navigation.CloseScreen;

namespace Mobile.ViewModels.Chart.Targets.Bbsp.ChartSheets;

/// <summary>
/// The full-screen chart's sheet of the selected Bbsp target (neutral or long/short, by the content view model type);
/// its interface asks for no members of its own. The container's factory makes it for each content view model type.
/// </summary>
[Export(InstanceKind.PerDependency, typeof(IBbspTargetChartSheetViewModel<>))]
public sealed class BbspTargetChartSheetViewModel<TContentViewModel> : ViewModel, IBbspTargetChartSheetViewModel<TContentViewModel>
{
    public BbspTargetChartSheetViewModel(ChartSheetKind sheetKind, IThreadSafeChartContext threadSafeChartContext, ISymbolContext symbolContext,
        ICloseScreenService closeScreenService)
    {
    }
}

