/*
 * Binds the shared price alert tab to SymbolPriceAlertsTabViewModel and adds no behavior of its
 * own.
 */
using Mobile.ViewModels.Apps.TradeApp.PriceAlerts;

namespace Mobile.Droid.miriNex.Views.Apps.TradeApp.PriceAlerts
{
    public class SymbolPriceAlertsTabView : PriceAlertsTabViewBase<SymbolPriceAlertsTabViewModel>
    {
    }
}
