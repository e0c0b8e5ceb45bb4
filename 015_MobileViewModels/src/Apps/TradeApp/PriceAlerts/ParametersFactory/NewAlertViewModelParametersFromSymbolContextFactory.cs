/*
 * Builds create-alert page parameters from a symbol context. The symbol's name is read each time
 * Create is called, so a later change to the context is picked up.
 */
using Core.Container;
using Mobile.Domain.Context;
using Mobile.ViewModels.Apps.TradeApp.PriceAlerts.SetPriceAlert;

namespace Mobile.ViewModels.Apps.TradeApp.PriceAlerts.ParametersFactory
{
    
    public class NewAlertViewModelParametersFromSymbolContextFactory : ICreateNewAlertViewModelParametersFactory
    {
        private readonly ISymbolContext _symbolContext;

        public NewAlertViewModelParametersFromSymbolContextFactory(ISymbolContext symbolContext)
        {
            _symbolContext = symbolContext;
        }

        #region Implementation of ICreateNewAlertViewModelParametersFactory

        public CreateNewAlertViewModelParameters Create()
        {
            // Sets the tab flag to false, which overrides the parameters' default of true. The
            // other fields stay unset.
            return new CreateNewAlertViewModelParameters
            {
                SymbolName = _symbolContext.Value.Name,
                ShowPriceAlertsTabWhenAlertCreated = false,
                NavigationSource = CreateNewAlertViewNavigationSource.SymbolPriceAlertTab
            };
        }

        #endregion
    }
}
