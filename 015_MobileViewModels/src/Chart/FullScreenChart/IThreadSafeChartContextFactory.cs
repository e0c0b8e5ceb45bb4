/*
 * Builds the shared chart context. It takes the initial sheet (null for closed), the tools panel,
 * the selected position or order, the plot type, the option and the JSON snapshots of options and
 * the main panel.
 */
using Mobile.Domain.Chart;
using Mobile.Domain.Chart.JsonObjects;
using Mobile.Domain.Instrumentation;

namespace Mobile.ViewModels.Chart.FullScreenChart;

public interface IThreadSafeChartContextFactory
{
    IThreadSafeChartContext Create(ChartSheetKind? chartSheetKind,
        SelectedToolsPanel selectedToolsPanel,
        IDomainObjectWithId positionOrOrder,
        ChartPlotType chartPlotType,
        ChartOption chartOption,
        ChartOptionsJson chartOptionsJson,
        ChartPanelJson mainPanelJson);
}
