using Core.Container;
using Core.Tools.Extensions;
using Mobile.ViewModels.Base.TabToolbarItems;

namespace Mobile.ViewModels.Apps.TradeApp.Watchlist;

/// <summary>
/// The watchlist tab's toolbar items: none of its own (the watchlist header carries its commands), as the charts
/// tab. Dispose disposes every item in the list.
/// </summary>
[Export(typeof(IWatchlistTabViewModelToolbarItemsProvider), InstanceKind.TransientReusable)]
public class WatchlistTabViewModelToolbarItemsProvider : IWatchlistTabViewModelToolbarItemsProvider
{
    protected List<IToolbarItemViewModel> ToolbarItemViewModelCollection = [];

    public IReadOnlyCollection<IToolbarItemViewModel> TabToolbarItemViewModelCollection => ToolbarItemViewModelCollection;

    public void Dispose()
    {
        ToolbarItemViewModelCollection.DisposeAll();
    }
}
