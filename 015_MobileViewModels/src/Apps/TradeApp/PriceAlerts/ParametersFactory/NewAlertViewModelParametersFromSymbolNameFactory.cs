/*
 * Builds create-alert page parameters for a symbol name that is fixed when the factory is
 * constructed; each Create call returns a fresh object.
 */
using Core.Container;
using Mobile.ViewModels.Apps.TradeApp.PriceAlerts.SetPriceAlert;

namespace Mobile.ViewModels.Apps.TradeApp.PriceAlerts.ParametersFactory
{
    
    public class NewAlertViewModelParametersFromSymbolNameFactory : ICreateNewAlertViewModelParametersFactory
    {
        private readonly string _symbolName;

        public NewAlertViewModelParametersFromSymbolNameFactory(string symbolName)
        {
            _symbolName = symbolName;
        }

        #region Implementation of ICreateNewAlertViewModelParametersFactory

        public CreateNewAlertViewModelParameters Create()
        {
            // Uses the same fixed values as the symbol-context variant: the alerts tab is not
            // shown after creation, and the navigation source is the symbol price alert tab.
            return new CreateNewAlertViewModelParameters
            {
                SymbolName = _symbolName,
                ShowPriceAlertsTabWhenAlertCreated = false,
                NavigationSource = CreateNewAlertViewNavigationSource.SymbolPriceAlertTab
            };
        }

        #endregion
    }
}
