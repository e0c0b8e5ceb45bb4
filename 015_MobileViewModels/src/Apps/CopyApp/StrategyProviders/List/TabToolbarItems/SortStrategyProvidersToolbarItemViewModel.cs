/*
 * Sort entry for the strategy provider toolbar. It is always visible and titled with the localized
 * sort label. Its command comes from a factory, and the item owns it.
 */
using System;
using Core.Binding.Core;
using Core.Container;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Base.TabToolbarItems;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Commands.Navigation;
using Mobile.ViewModels.Services.Navigation;
using Mobile.LocalizedStrings;

namespace Mobile.ViewModels.Apps.CopyApp.StrategyProviders.List.TabToolbarItems;

[Export(InstanceKind.Dependency, typeof(ISortStrategyProvidersToolbarItemViewModel))]
public class SortStrategyProvidersToolbarItemViewModel : ViewModel, ISortStrategyProvidersToolbarItemViewModel
{
    public SortStrategyProvidersToolbarItemViewModel(Func<IShowSortStrategyProvidersDialogCommand> showSortStrategyProvidersDialogCommandFactory)
    {
        Kind = TabToolbarItemKind.Sort;
        // Each call to the factory gives this item its own command, which Dispose releases.
        Command = showSortStrategyProvidersDialogCommandFactory();
    }

    public TabToolbarItemKind Kind { get; }
    
    public bool IsVisible => true;

    public IMobileCommand Command { get; }
    
    public string Title => MobileStrings.SortStrategies;
    
    public override void Dispose()
    {
        // Command is set in the constructor, so the null-conditional only matters if the factory
        // returned null.
        Command?.Dispose();

        base.Dispose();
    }
}
