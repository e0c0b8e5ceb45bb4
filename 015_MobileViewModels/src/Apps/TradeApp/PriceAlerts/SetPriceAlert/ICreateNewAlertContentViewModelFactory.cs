/*
 * Creates the new-alert form from its collaborators: symbol context, validator, the screen it was
 * opened from, close-screen service and price context, plus a flag to show the price alerts tab
 * after creation.
 */
using Mobile.Domain.Context;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Validation;
using Mobile.ViewModels.Services.Navigation.CloseScreen;

namespace Mobile.ViewModels.Apps.TradeApp.PriceAlerts.SetPriceAlert
{
	public interface ICreateNewAlertContentViewModelFactory
	{
		ICreateNewAlertContentViewModel Create(bool showPriceAlertsTabWhenAlertCreated, ISymbolContext symbolContext, ICreateNewAlertContentViewModelValidator createNewAlertContentViewModelValidator, CreateNewAlertViewNavigationSource createNewAlertViewNavigationSource, ICloseScreenService closeScreenService, IPriceAlertPriceContext priceAlertPriceContext);
	}
}
