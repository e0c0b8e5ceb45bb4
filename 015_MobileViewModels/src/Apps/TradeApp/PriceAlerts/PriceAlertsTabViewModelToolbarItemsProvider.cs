using Core.Container;
using Core.Tools.Extensions;
using Mobile.ViewModels.Base.TabToolbarItems;

namespace Mobile.ViewModels.Apps.TradeApp.PriceAlerts;

/// <summary>
/// The main price alerts tab's toolbar items: none of its own (the create button is the tab's action button), as the charts tab. Dispose disposes every item in the list.
/// </summary>
[Export(typeof(IPriceAlertsTabViewModelToolbarItemsProvider), InstanceKind.TransientReusable)]
public class PriceAlertsTabViewModelToolbarItemsProvider : IPriceAlertsTabViewModelToolbarItemsProvider
{
    protected List<IToolbarItemViewModel> ToolbarItemViewModelCollection = [];

    public IReadOnlyCollection<IToolbarItemViewModel> TabToolbarItemViewModelCollection => ToolbarItemViewModelCollection;

    public void Dispose()
    {
        ToolbarItemViewModelCollection.DisposeAll();
    }
}
