/*
 * An embedded chart that also serves as a symbol overview card and adds a date range selector.
 */
using Core.Tools.NotifyPropertyChanged;
using Mobile.Domain.Async;
using Mobile.ViewModels.Chart.EmbeddedChart;
using Mobile.ViewModels.Chart.FullScreenChart.Sheet.ChartFrameDateRange;
using Mobile.ViewModels.Symbols.Info;

namespace Mobile.ViewModels.Apps.TradeApp.SymbolOverview.MainTab.Cards;

public interface ISymbolOverviewChartCardViewModel :
	IEmbeddedChartViewModel, ISymbolOverviewCardViewModel
{
	IDateRangeSelectorViewModel DateRangeSelector { get; }
}
