/*
 * Lists one entry for a selected risk/reward drawing and none for any other drawing. The entry's
 * function builds four parameters, risk side first and then reward side. Each side is its
 * protection settings followed by its colour and opacity row.
 */
using Core.Container;
using Mobile.Domain.Context;
using Mobile.Domain.Drawings;
using Mobile.Domain.Drawings.RiskReward;
using Mobile.Domain.Drawings.Selection;
using Mobile.Domain.Protection;
using Mobile.ViewModels.Chart.Drawings.DrawingSettings;
using Mobile.ViewModels.Chart.Drawings.DrawingSettings.ChartSheet;
using Mobile.ViewModels.Chart.Drawings.DrawingSettings.ChartSheet.Parameters;
using Mobile.ViewModels.Chart.Settings.Parameters;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Chart.FullScreenChart.Sheet.DrawingDetails;

/// <summary>
/// The drawing settings sheet of the selected risk/reward drawing: one entry with the look of its risk (stop loss) side
/// and of its reward (take profit) side, each its lines and its colour and opacity, written to the drawing at once.
/// Other drawings list none.
/// </summary>
[Export(InstanceKind.PerDependency, typeof(IRiskRewardDrawingSettingsSheetViewModel))]
public sealed class RiskRewardDrawingSettingsSheetViewModel : DrawingParametersSheetViewModelBase, IRiskRewardDrawingSettingsSheetViewModel
{
    private readonly IDrawingParameterViewModelFactory _drawingParameterViewModelFactory;
    private readonly IMobileRelayCommandFactory _mobileRelayCommandFactory;

    public RiskRewardDrawingSettingsSheetViewModel(IThreadSafeChartContext threadSafeChartContext,
        IMainThreadDrawingRepository mainThreadDrawingRepository, ISymbolContext symbolContext,
        IValidationAdapterFactory validationAdapterFactory, IDrawingParameterViewModelFactory drawingParameterViewModelFactory,
        IMobileRelayCommandFactory mobileRelayCommandFactory)
        : base(threadSafeChartContext, mainThreadDrawingRepository, validationAdapterFactory)
    {
        _drawingParameterViewModelFactory = drawingParameterViewModelFactory;
        _mobileRelayCommandFactory = mobileRelayCommandFactory;
    }

    /// <summary>
    /// As in the order settings sheet, the entry's shape is SelectedShape.Nothing, and every call
    /// of its function builds new parameters. Only the two protection settings results are cast,
    /// and one that does not implement INamedParameterViewModel throws InvalidCastException.
    /// ProtectionType is the first argument of the settings parameter but the second of the colour
    /// row.
    /// </summary>
    protected override IEnumerable<IDrawingParametersSheetParameterViewModel> CreateParameters(IMainThreadDrawing drawing) =>
        drawing is IMainThreadRiskRewardDrawing riskReward
            ?
            [
                new DrawingParametersSheetShapeParameterViewModel<IMainThreadRiskRewardDrawing>(_mobileRelayCommandFactory,
                    () =>
                    [
                        (INamedParameterViewModel)_drawingParameterViewModelFactory.CreateRiskRewardDrawingProtectionSettingsParameter(ProtectionType.Risk, riskReward),
                        _drawingParameterViewModelFactory.CreateRiskRewardColorAndOpacityRowParameter(riskReward, ProtectionType.Risk),
                        (INamedParameterViewModel)_drawingParameterViewModelFactory.CreateRiskRewardDrawingProtectionSettingsParameter(ProtectionType.Reward, riskReward),
                        _drawingParameterViewModelFactory.CreateRiskRewardColorAndOpacityRowParameter(riskReward, ProtectionType.Reward)
                    ],
                    SheetDrawingParameterIcon.Distance, SelectedShape.Nothing, riskReward)
            ]
            : [];
}
