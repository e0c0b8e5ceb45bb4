using Core.Container;
using Core.Tools.Extensions;
using Mobile.ViewModels.Base.TabToolbarItems;

namespace Mobile.ViewModels.Apps.TradeApp.History;

/// <summary>
/// The main history tab's toolbar items: none of its own (the filter caption is on the tab), as the charts tab. Dispose disposes every item in the list.
/// </summary>
[Export(typeof(IMainHistoryTabViewModelToolbarItemsProvider), InstanceKind.TransientReusable)]
public class MainHistoryTabViewModelToolbarItemsProvider : IMainHistoryTabViewModelToolbarItemsProvider
{
    protected List<IToolbarItemViewModel> ToolbarItemViewModelCollection = [];

    public IReadOnlyCollection<IToolbarItemViewModel> TabToolbarItemViewModelCollection => ToolbarItemViewModelCollection;

    public void Dispose()
    {
        ToolbarItemViewModelCollection.DisposeAll();
    }
}
