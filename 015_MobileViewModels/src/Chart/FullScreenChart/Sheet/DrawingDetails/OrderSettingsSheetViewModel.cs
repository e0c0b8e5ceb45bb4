/*
 * Lists one entry for a selected risk/reward drawing and none for any other drawing, in which case
 * the base sheet selects nothing. The entry's function builds five named parameters in a fixed
 * order from the drawing. The order type and fixed ratio parameters also take the symbol context.
 */
using Core.Container;
using Mobile.Domain.Context;
using Mobile.Domain.Drawings;
using Mobile.Domain.Drawings.RiskReward;
using Mobile.Domain.Drawings.Selection;
using Mobile.ViewModels.Chart.Drawings.DrawingSettings;
using Mobile.ViewModels.Chart.Drawings.DrawingSettings.ChartSheet;
using Mobile.ViewModels.Chart.Drawings.DrawingSettings.ChartSheet.Parameters;
using Mobile.ViewModels.Chart.Settings.Parameters;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Chart.FullScreenChart.Sheet.DrawingDetails;

/// <summary>
/// The order settings sheet of the selected risk/reward drawing, in the shape of the other drawing parameter sheets:
/// one entry with the order's type and direction, what the drawing keeps fixed, its profit type and its fixed ratio,
/// each written to the drawing at once. Other drawings list none.
/// </summary>
[Export(InstanceKind.PerDependency, typeof(IOrderSettingsSheetViewModel))]
public sealed class OrderSettingsSheetViewModel : DrawingParametersSheetViewModelBase, IOrderSettingsSheetViewModel
{
    /// <summary>
    /// Given only to the order type and fixed ratio parameters.
    /// </summary>
    private readonly ISymbolContext _symbolContext;
    private readonly IDrawingParameterViewModelFactory _drawingParameterViewModelFactory;
    private readonly IMobileRelayCommandFactory _mobileRelayCommandFactory;

    public OrderSettingsSheetViewModel(IThreadSafeChartContext threadSafeChartContext, IMainThreadDrawingRepository mainThreadDrawingRepository,
        ISymbolContext symbolContext, IValidationAdapterFactory validationAdapterFactory,
        IDrawingParameterViewModelFactory drawingParameterViewModelFactory, IMobileRelayCommandFactory mobileRelayCommandFactory)
        : base(threadSafeChartContext, mainThreadDrawingRepository, validationAdapterFactory)
    {
        _symbolContext = symbolContext;
        _drawingParameterViewModelFactory = drawingParameterViewModelFactory;
        _mobileRelayCommandFactory = mobileRelayCommandFactory;
    }

    /// <summary>
    /// Every call of the entry's function builds five new parameters. Each factory result is cast
    /// to INamedParameterViewModel, which throws InvalidCastException for a result that does not
    /// implement it. The entry's shape is SelectedShape.Nothing, where the details sheet passes a
    /// corner, frame or line selection.
    /// </summary>
    protected override IEnumerable<IDrawingParametersSheetParameterViewModel> CreateParameters(IMainThreadDrawing drawing) =>
        drawing is IMainThreadRiskRewardDrawing riskReward
            ?
            [
                new DrawingParametersSheetShapeParameterViewModel<IMainThreadRiskRewardDrawing>(_mobileRelayCommandFactory,
                    () =>
                    [
                        (INamedParameterViewModel)_drawingParameterViewModelFactory.CreateRiskRewardOrderTypeParameter(riskReward, _symbolContext),
                        (INamedParameterViewModel)_drawingParameterViewModelFactory.CreateRiskRewardOrderDirectionParameter(riskReward),
                        (INamedParameterViewModel)_drawingParameterViewModelFactory.CreateRiskRewardCalculationModeParameter(riskReward),
                        (INamedParameterViewModel)_drawingParameterViewModelFactory.CreateRiskRewardProfitTypeParameter(riskReward),
                        (INamedParameterViewModel)_drawingParameterViewModelFactory.CreateRiskRewardFixedRatioParameter(riskReward, _symbolContext)
                    ],
                    SheetDrawingParameterIcon.Distance, SelectedShape.Nothing, riskReward)
            ]
            : [];
}
