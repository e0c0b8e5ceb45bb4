using Mobile.AlgoModel.Chart;
using Mobile.Domain.Context;
using Mobile.Domain.Drawings;

namespace Mobile.ViewModels.Chart.FullScreenChart.ToolsPanel.Drawings;

public interface IChartDrawingToolsPanelViewModelFactory
{
    TChartDrawingToolsPanelViewModel Create<TChartDrawingToolsPanelViewModel>(IThreadSafeChartContext threadSafeChartContext, IMainThreadDrawingRepository mainThreadDrawingRepository, IChartFramePeriodContext chartFramePeriodContext, IChartJsonContext chartJsonContext, ISymbolContext symbolContext) where TChartDrawingToolsPanelViewModel : IChartDrawingToolsPanelViewModel;
}
