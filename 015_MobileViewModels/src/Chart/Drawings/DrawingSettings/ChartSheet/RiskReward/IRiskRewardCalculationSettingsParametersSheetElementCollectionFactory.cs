using System.Collections.Generic;
using Mobile.Domain.Chart;
using Mobile.Domain.Context;
using Mobile.Domain.Drawings.RiskReward;
using Mobile.Domain.Instrumentation;
using Mobile.ViewModels.Chart.Drawings.DrawingSettings.ChartSheet.Parameters;

namespace Mobile.ViewModels.Chart.Drawings.DrawingSettings.ChartSheet.RiskReward;

/// <summary>
/// Builds the entries of the calculation settings sheet for one risk/reward drawing. Every entry
/// also implements IDrawingParametersSheetParameterViewModelBase; the caller owns and disposes them.
/// </summary>
public interface IRiskRewardCalculationSettingsParametersSheetElementCollectionFactory
{
    IEnumerable<IDrawingParametersSheetParameterViewModel> Create(IMainThreadRiskRewardDrawing drawing, ISymbolContext symbolContext, IThreadSafeContext<ChartOption> chartOptionContext);
}
