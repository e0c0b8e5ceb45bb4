using Mobile.ViewModels.Apps.TradeApp.PriceAlerts;

namespace Mobile.Droid.miriNex.Views.Apps.TradeApp.PriceAlerts
{
    /// <summary>
    /// The trade app's price alerts tab: all behaviour comes from PriceAlertsTabViewBase.
    /// </summary>
    public class PriceAlertsTabView : PriceAlertsTabViewBase<PriceAlertsTabViewModel>
    {
    }
}
