/*
 * The disposable market depth page: its title, an analytics screen id, the collection of depth
 * rows and one action button view model.
 */
using Mobile.ViewModels.Controls.ActionButton;
using System;
using System.Threading.Tasks;

namespace Mobile.ViewModels.Apps.TradeApp.MarketDepth
{
    public interface IMarketDepthPageViewModel : IDisposable
    {
        string Title { get; }
        string AnalyticScreenId { get; }
        IMarketDepthItemsCollectionViewModel CollectionViewModel { get; }
        IActionButtonViewModel ActionButtonViewModel { get; }
    }
}
