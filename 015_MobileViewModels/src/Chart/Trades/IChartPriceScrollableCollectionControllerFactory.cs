/*
 * Creates a price-scrollable collection controller for one chart panel, with its UI-thread
 * collection view model and the grid area that supplies a size.
 */
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Threading.Dispatcher;
using Mobile.ViewModels.Base.MvcAbstractions;
using Mobile.ViewModels.Chart.Context;

namespace Mobile.ViewModels.Chart.Trades;

public interface IChartPriceScrollableCollectionControllerFactory
{
    IChartPriceScrollableCollectionController Create(IPanelContext panelContext, IUIThreadChartPriceScrollableCollectionViewModel uiThreadChartPriceScrollableCollectionViewModel, IViewWithSize gridArea);
}
