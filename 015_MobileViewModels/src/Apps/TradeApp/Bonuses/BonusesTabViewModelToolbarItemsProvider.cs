using Core.Container;
using Core.Tools.Extensions;
using Mobile.ViewModels.Base.TabToolbarItems;

namespace Mobile.ViewModels.Apps.TradeApp.Bonuses
{
    /// <summary>
    /// The bonuses tab's toolbar items: none of its own, as the charts tab. Dispose disposes every item in the list.
    /// </summary>
    [Export(typeof(IBonusesTabViewModelToolbarItemsProvider), InstanceKind.TransientReusable)]
    public class BonusesTabViewModelToolbarItemsProvider : IBonusesTabViewModelToolbarItemsProvider
    {
        protected List<IToolbarItemViewModel> ToolbarItemViewModelCollection = [];

        public IReadOnlyCollection<IToolbarItemViewModel> TabToolbarItemViewModelCollection => ToolbarItemViewModelCollection;

        public void Dispose()
        {
            ToolbarItemViewModelCollection.DisposeAll();
        }
    }
}
