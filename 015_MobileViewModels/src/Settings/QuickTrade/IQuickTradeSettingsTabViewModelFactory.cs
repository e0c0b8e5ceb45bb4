/*
 * Creates the quick-trade settings tab and returns it as a plain tab view model.
 */
using Mobile.ViewModels.Base.Tabs;

namespace Mobile.ViewModels.Settings.QuickTrade
{
    public interface IQuickTradeSettingsTabViewModelFactory
    {
        ITabViewModel Create();
    }
}
