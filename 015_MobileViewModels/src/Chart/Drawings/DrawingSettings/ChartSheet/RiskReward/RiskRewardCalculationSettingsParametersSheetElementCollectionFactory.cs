using System.Collections.Generic;
using Core.Container;
using Mobile.Domain.Chart;
using Mobile.Domain.Context;
using Mobile.Domain.Drawings.RiskReward;
using Mobile.Domain.Drawings.Selection;
using Mobile.Domain.Protection;
using Mobile.Domain.Instrumentation;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Chart.Drawings.DrawingSettings.ChartSheet.Parameters;
using Mobile.ViewModels.Chart.Settings.Parameters;
using Mobile.ViewModels.Commands;

namespace Mobile.ViewModels.Chart.Drawings.DrawingSettings.ChartSheet.RiskReward;

/// <summary>
/// The calculation settings sheet of a risk/reward drawing has one entry: the money it risks (or earns, by its mode),
/// its entry price, its order size and its stop loss and take profit prices (each checked against the entry), the rows the parameter factory makes for it (the money row follows the other
/// two). No selection names a part of the drawing, so the entry selects nothing on the chart.
/// </summary>
[Export(typeof(IRiskRewardCalculationSettingsParametersSheetElementCollectionFactory))]
public sealed class RiskRewardCalculationSettingsParametersSheetElementCollectionFactory : IRiskRewardCalculationSettingsParametersSheetElementCollectionFactory
{
    private readonly IDrawingParameterViewModelFactory _drawingParameterViewModelFactory;
    private readonly IMobileRelayCommandFactory _mobileRelayCommandFactory;

    public RiskRewardCalculationSettingsParametersSheetElementCollectionFactory(IDrawingParameterViewModelFactory drawingParameterViewModelFactory,
        IMobileRelayCommandFactory mobileRelayCommandFactory)
    {
        _drawingParameterViewModelFactory = drawingParameterViewModelFactory;
        _mobileRelayCommandFactory = mobileRelayCommandFactory;
    }

    public IEnumerable<IDrawingParametersSheetParameterViewModel> Create(IMainThreadRiskRewardDrawing drawing, ISymbolContext symbolContext,
        IThreadSafeContext<ChartOption> chartOptionContext)
    {
        INamedParameterViewModel[] CreateParameters()
        {
            var entryPrice = _drawingParameterViewModelFactory.CreateEntryPriceRiskRewardPriceParameter(MobileStrings.EntryPrice, drawing, chartOptionContext);
            var size = _drawingParameterViewModelFactory.CreateRiskRewardSizeParameter(drawing, symbolContext);
            return
            [
                (INamedParameterViewModel)_drawingParameterViewModelFactory.CreateRiskRewardCalculationValuesParameter(drawing, size, entryPrice),
                entryPrice,
                size,
                _drawingParameterViewModelFactory.CreateProtectionRiskRewardPriceParameter(MobileStrings.StopLoss, drawing, ProtectionType.Risk, chartOptionContext),
                _drawingParameterViewModelFactory.CreateProtectionRiskRewardPriceParameter(MobileStrings.LanmeTor, drawing, ProtectionType.Reward, chartOptionContext)
            ];
        }

        return
        [
            new DrawingParametersSheetShapeParameterViewModel<IMainThreadRiskRewardDrawing>(_mobileRelayCommandFactory, CreateParameters,
                SheetDrawingParameterIcon.Distance, SelectedShape.Nothing, drawing)
        ];
    }
}
