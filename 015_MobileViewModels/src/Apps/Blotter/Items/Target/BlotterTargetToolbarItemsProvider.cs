using System.Collections.Generic;
using Core.Container;
using Core.Tools.Extensions;
using Mobile.ViewModels.Base.TabToolbarItems;

namespace Mobile.ViewModels.Apps.Blotter.Items.Target;

/// <summary>
/// The toolbar items of a blotter target's details screen: none of its own, as the bonuses tab;
/// the screen's back navigation comes from its page. Dispose disposes every item in the list.
/// </summary>
[Export(typeof(IBlotterTargetToolbarItemsProvider), InstanceKind.TransientReusable)]
public class BlotterTargetToolbarItemsProvider : IBlotterTargetToolbarItemsProvider
{
    private readonly List<IToolbarItemViewModel> _toolbarItemViewModelCollection = [];

    public IReadOnlyCollection<IToolbarItemViewModel> TabToolbarItemViewModelCollection => _toolbarItemViewModelCollection;

    public void Dispose()
    {
        _toolbarItemViewModelCollection.DisposeAll();
    }
}
