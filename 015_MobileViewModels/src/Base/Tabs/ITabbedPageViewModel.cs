/*
 * Page of tabs with a UI-thread tab collection, a settable and nullable selected tab, a tab-bar
 * flag and an onboarding ribbon. SetSelectedTab picks a tab by its view model type, and
 * SelectedTabViewModelChanged signals a change of selection.
 */
using System;
using Mobile.ViewModels.Controls.ActionButton;
using Mobile.ViewModels.FluidOnBoardingRibbon;
using Mobile.ViewModels.Instrumentation.Collections;

namespace Mobile.ViewModels.Base.Tabs;

public interface ITabbedPageViewModel : IPageViewModel, IActionButtonOwner
{
    IFluidOnBoardingRibbonViewModel FluidOnBoardingRibbonViewModel { get; }
    ITabViewModel? SelectedTabViewModel { get; set; }
    IUIThreadCollection<ITabViewModel> TabViewModelCollection { get; }
    bool ShowTabBar { get; }

    void SetSelectedTab(Type tabViewModelType);
    event Action SelectedTabViewModelChanged;
}
