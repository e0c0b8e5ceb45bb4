using Mobile.ViewModels.Base.TabToolbarItems;

namespace Mobile.ViewModels.Apps.CopyApp.StrategyProviders.List.TabToolbarItems.ViewModels;

/// <summary>
/// The menu entry that switches the strategy list between cards and rows.
/// </summary>
public interface IStrategyProvidersViewModeSwitcherToolbarItemViewModel : IToolbarItemViewModel
{
}
