/*
 * Navigates after an order is placed, by action and symbol, with an optional close screen service.
 */
using Mobile.ViewModels.Services.Navigation.CloseScreen;

namespace Mobile.ViewModels.Services.Navigation;

public interface IAfterOrderPlaceNavigationService
{
    void NavigateTo(AfterPlaceOrderNavigationAction afterPlaceOrderNavigationAction, string symbolName, ICloseScreenService? closeScreenService);
}
