using Mobile.ViewModels.Base.Tabs;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Apps.TradeApp.TradeTabs;

/// <summary>
/// The tab to open, and optionally a deposit or withdrawal action to start once the trade app
/// is shown.
/// </summary>
public class TradeAppViewModelParameters : TabbedViewModelInitParameters<TradeTabs>
{
    public FundsManagementAction? FundsManagementAction { get; set; }
}
