/*
 * Supplies alert-creation parameters for the main price-alerts tab, with no symbol preselected and
 * without switching to the alerts tab once an alert is created.
 */
using Mobile.ViewModels.Apps.TradeApp.PriceAlerts.SetPriceAlert;

namespace Mobile.ViewModels.Apps.TradeApp.PriceAlerts.ParametersFactory;

public class NotSpecifiedSymbolCreateNewAlertViewModelParametersFactory : ICreateNewAlertViewModelParametersFactory
{
    public CreateNewAlertViewModelParameters Create()
    {
        return new CreateNewAlertViewModelParameters
        {
            ShowPriceAlertsTabWhenAlertCreated = false,
            NavigationSource = CreateNewAlertViewNavigationSource.MainPriceAlertTab
        };
    }
}
