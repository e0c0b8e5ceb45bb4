using Core.Container;
using Mobile.Domain.Context;
using Mobile.Domain.Drawings;
using Mobile.ViewModels.Chart.Drawings.DrawingSettings.ChartSheet.Parameters;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Chart.FullScreenChart.Sheet.DrawingDetails;

/// <summary>
/// The order settings sheet of the selected risk/reward drawing, in the shape of the other drawing parameter sheets.
/// The sources define no order-settings entries for any drawing, so the sheet lists none.
/// </summary>
[Export(InstanceKind.PerDependency, typeof(IOrderSettingsSheetViewModel))]
public sealed class OrderSettingsSheetViewModel : DrawingParametersSheetViewModelBase, IOrderSettingsSheetViewModel
{
    public OrderSettingsSheetViewModel(IThreadSafeChartContext threadSafeChartContext, IMainThreadDrawingRepository mainThreadDrawingRepository,
        ISymbolContext symbolContext, IValidationAdapterFactory validationAdapterFactory)
        : base(threadSafeChartContext, mainThreadDrawingRepository, validationAdapterFactory)
    {
    }

    protected override IEnumerable<IDrawingParametersSheetParameterViewModel> CreateParameters(IMainThreadDrawing drawing) => [];
}
