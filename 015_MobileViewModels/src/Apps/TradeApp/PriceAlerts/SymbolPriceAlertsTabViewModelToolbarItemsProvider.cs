using Core.Container;
using Core.Tools.Extensions;
using Mobile.ViewModels.Base.TabToolbarItems;

namespace Mobile.ViewModels.Apps.TradeApp.PriceAlerts;

/// <summary>
/// The symbol price alerts tab's toolbar items: none of its own, as the charts tab. Dispose disposes every item in the list.
/// </summary>
[Export(typeof(ISymbolPriceAlertsTabViewModelToolbarItemsProvider), InstanceKind.TransientReusable)]
public class SymbolPriceAlertsTabViewModelToolbarItemsProvider : ISymbolPriceAlertsTabViewModelToolbarItemsProvider
{
    protected List<IToolbarItemViewModel> ToolbarItemViewModelCollection = [];

    public IReadOnlyCollection<IToolbarItemViewModel> TabToolbarItemViewModelCollection => ToolbarItemViewModelCollection;

    public void Dispose()
    {
        ToolbarItemViewModelCollection.DisposeAll();
    }
}
