using Core.Container;
using Mobile.Domain.Context;
using Mobile.Domain.Drawings;
using Mobile.ViewModels.Base;

namespace Mobile.ViewModels.Chart.FullScreenChart.Sheet.DrawingDetails;

/// <summary>
/// The drawing settings sheet of the selected risk/reward drawing; its interface asks for no members of its own
/// (the risk/reward tools panel opens and closes it).
/// </summary>
[Export(InstanceKind.PerDependency, typeof(IRiskRewardDrawingSettingsSheetViewModel))]
public sealed class RiskRewardDrawingSettingsSheetViewModel : ViewModel, IRiskRewardDrawingSettingsSheetViewModel
{
    public RiskRewardDrawingSettingsSheetViewModel(IThreadSafeChartContext threadSafeChartContext,
        IMainThreadDrawingRepository mainThreadDrawingRepository, ISymbolContext symbolContext)
    {
    }
}
