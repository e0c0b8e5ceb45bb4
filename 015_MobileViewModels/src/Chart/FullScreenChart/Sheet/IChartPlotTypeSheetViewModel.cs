/*
 * The plot-type sheet. It has five commands, one for each plot style, and reports
 * SelectedChartPlotType, which IThreadSafeChartContext holds as ChartPlotTypeContext.
 */
using Core.Binding.Core;
using Core.Tools.NotifyPropertyChanged;
using Mobile.Domain.Chart;

namespace Mobile.ViewModels.Chart.FullScreenChart.Sheet;

public interface IChartPlotTypeSheetViewModel : IViewModel, IDisposable
{
    IMobileCommand SetBarsCommand { get; }
    IMobileCommand SetCandleSticksCommand { get; }
    IMobileCommand SetLineCommand { get; }
    IMobileCommand SetDotsCommand { get; }
    IMobileCommand SetAreaCommand { get; }

    ChartPlotType SelectedChartPlotType { get; }
}
