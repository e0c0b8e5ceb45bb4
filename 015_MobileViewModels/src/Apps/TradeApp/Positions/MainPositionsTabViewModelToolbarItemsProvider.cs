using Core.Container;
using Core.Tools.Extensions;
using Mobile.ViewModels.Base.TabToolbarItems;

namespace Mobile.ViewModels.Apps.TradeApp.Positions;

/// <summary>
/// The main positions tab's toolbar items: none of its own (the close-positions command and the new-order button are on the tab), as the charts tab. Dispose disposes every item in the list.
/// </summary>
[Export(InstanceKind.TransientReusable, typeof(IMainPositionsTabViewModelToolbarItemsProvider), typeof(IPositionsTabViewModelToolbarItemsProvider))]
public class MainPositionsTabViewModelToolbarItemsProvider : IMainPositionsTabViewModelToolbarItemsProvider
{
    protected List<IToolbarItemViewModel> ToolbarItemViewModelCollection = [];

    public IReadOnlyCollection<IToolbarItemViewModel> TabToolbarItemViewModelCollection => ToolbarItemViewModelCollection;

    public void Dispose()
    {
        ToolbarItemViewModelCollection.DisposeAll();
    }
}
