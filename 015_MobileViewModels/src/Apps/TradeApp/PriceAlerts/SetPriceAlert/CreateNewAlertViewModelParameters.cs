/*
 * Inputs for opening the create-alert page. A null nullable value or an empty Comment leaves the
 * content's own value, a null SymbolName falls back to the chart symbol, and the tab flag defaults
 * to true.
 */
using Mobile.Domain.CId.EmailAlerts.PriceAlerts;
using Mobile.Domain.Symbols;

namespace Mobile.ViewModels.Apps.TradeApp.PriceAlerts.SetPriceAlert
{
    public class CreateNewAlertViewModelParameters
    {
        public bool IsInvalidLink { get; set; }
        public string SymbolName { get; set; }
        public bool ShowPriceAlertsTabWhenAlertCreated { get; set; } = true;
        public SpotPriceType? SpotPriceType { get; set; }
        public ConditionType? ConditionType { get; set; }
        public decimal? SpotPrice { get; set; }
        public string Comment { get; set; }
        public CreateNewAlertViewNavigationSource NavigationSource { get; set; }
    }
}
