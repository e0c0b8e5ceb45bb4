using Mobile.ViewModels.Base.Tabs;

namespace Mobile.ViewModels.Apps.TradeApp.TradeTabs;

/// <summary>
/// The trade app: chart, watchlists, positions, orders, alerts, history, transactions and
/// bonuses as tabs, over the buttons of the plugins shown in the trade tabs.
/// </summary>
public interface ITradeAppViewModel : IAppViewModel, ITabbedPageWithPluginsViewModel
{
}
