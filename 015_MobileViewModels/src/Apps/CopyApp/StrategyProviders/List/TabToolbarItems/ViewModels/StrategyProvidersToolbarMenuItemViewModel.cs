/*
 * Toolbar menu item that groups the filter, sort and view mode switcher items. It has no command
 * of its own and an empty title. Disposing it disposes every child item.
 */
using System;
using System.Collections.Generic;
using Core.Binding.Core;
using Core.Container;
using Mobile.ViewModels.Apps.CopyApp.StrategyProviders.List.TabToolbarItems;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Base.TabToolbarItems;
using Core.Tools.Extensions;

namespace Mobile.ViewModels.Apps.CopyApp.StrategyProviders.List.TabToolbarItems.ViewModels;

[Export(InstanceKind.Dependency, typeof(IStrategyProvidersToolbarMenuItemViewModel))]
public class StrategyProvidersToolbarMenuItemViewModel : ViewModel, IStrategyProvidersToolbarMenuItemViewModel
{
    public StrategyProvidersToolbarMenuItemViewModel(
        Func<IStrategyProvidersFilterToolbarItemViewModel> strategyProvidersFilterToolbarItemViewModelFactory,
        Func<ISortStrategyProvidersToolbarItemViewModel> sortStrategiesToolbarItemViewModelFactory,
        Func<IStrategyProvidersViewModeSwitcherToolbarItemViewModel> strategyProvidersViewModeSwitcherToolbarItemViewModelFactory)
    {
        // Each factory is called once per menu. The order filter, sort, switcher is the order the
        // items are stored in.
        MenuItems = new IToolbarItemViewModel[]
        {
            strategyProvidersFilterToolbarItemViewModelFactory(),
            sortStrategiesToolbarItemViewModelFactory(),
            strategyProvidersViewModeSwitcherToolbarItemViewModelFactory()
        };
    }

    public TabToolbarItemKind Kind => TabToolbarItemKind.Menu;
    
    public bool IsVisible => true;

    public IMobileCommand? Command => null;
    
    public string Title => string.Empty;

    public IReadOnlyCollection<IToolbarItemViewModel> MenuItems { get; }
    
    public override void Dispose()
    {
        // The menu owns its children, so disposing the menu disposes each of them.
        MenuItems.DisposeAll();

        base.Dispose();
    }
}
