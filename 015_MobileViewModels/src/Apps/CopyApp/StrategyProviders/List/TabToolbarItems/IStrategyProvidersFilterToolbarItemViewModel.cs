/*
 * Toolbar item for the filter page, which adds only a title to the base toolbar item contract.
 */
using Core.Container;
using Mobile.ViewModels.Apps.CopyApp.StrategyProviders.List.Filter;
using Mobile.ViewModels.Base.TabToolbarItems;
using Mobile.ViewModels.Commands.Navigation;
using Mobile.ViewModels.Services.Navigation;
using Mobile.LocalizedStrings;

namespace Mobile.ViewModels.Apps.CopyApp.StrategyProviders.List.TabToolbarItems;

public interface IStrategyProvidersFilterToolbarItemViewModel : IToolbarItemViewModel
{
    string Title { get; }
}
