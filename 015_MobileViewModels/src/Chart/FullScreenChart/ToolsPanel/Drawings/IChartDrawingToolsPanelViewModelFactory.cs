/*
 * Builds a drawing tools panel of the caller's chosen type from one chart's thread-safe context,
 * drawing repository, period, JSON and symbol contexts. The type must implement
 * IChartDrawingToolsPanelViewModel. The coordinates panel's constructor takes all five values,
 * while the risk/reward panel takes the chart context, repository and symbol context.
 */
using Core.Container;
using Mobile.Domain.Account;
using Mobile.Domain.Trading;
using Mobile.Domain.User;
using Mobile.ViewModels.Apps.TradeApp.Orders.Sizes;
using Mobile.ViewModels.Apps.TradeApp.PriceAlerts;
using Mobile.ViewModels.Chart.Drawings;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Commands.Navigation;
using Mobile.ViewModels.Services.Dialogs;
using Mobile.ViewModels.Services.Navigation;
using Mobile.AlgoModel.Chart;
using Mobile.Domain.Context;
using Mobile.Domain.Drawings;

namespace Mobile.ViewModels.Chart.FullScreenChart.ToolsPanel.Drawings;

public interface IChartDrawingToolsPanelViewModelFactory
{
    TChartDrawingToolsPanelViewModel Create<TChartDrawingToolsPanelViewModel>(IThreadSafeChartContext threadSafeChartContext, IMainThreadDrawingRepository mainThreadDrawingRepository, IChartFramePeriodContext chartFramePeriodContext, IChartJsonContext chartJsonContext, ISymbolContext symbolContext) where TChartDrawingToolsPanelViewModel : IChartDrawingToolsPanelViewModel;
}
