/*
 * Supplies the charts tab's toolbar items from a list that starts empty and is exposed read-only.
 * The field is protected, so derived providers can fill the list. Dispose disposes every item in
 * the list.
 */
using Core.Container;
using Core.Tools.Extensions;
using Mobile.ViewModels.Base.TabToolbarItems;

namespace Mobile.ViewModels.Apps.TradeApp.Charts;

[Export(typeof(IChartsTabViewModelToolbarItemsProvider), InstanceKind.TransientReusable)]
public class ChartsTabViewModelToolbarItemsProvider : IChartsTabViewModelToolbarItemsProvider
{
    protected List<IToolbarItemViewModel> ToolbarItemViewModelCollection;

    public ChartsTabViewModelToolbarItemsProvider()
    {
        ToolbarItemViewModelCollection = new List<IToolbarItemViewModel>();
    }

    /// <summary>
    /// Returns the same list instance, so items added to the field later show up here.
    /// </summary>
    public IReadOnlyCollection<IToolbarItemViewModel> TabToolbarItemViewModelCollection => ToolbarItemViewModelCollection;

    public void Dispose()
    {
        ToolbarItemViewModelCollection.DisposeAll();
    }
}
