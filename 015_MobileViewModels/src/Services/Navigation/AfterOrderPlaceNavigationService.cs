/*
 * Decides where the user lands after an order is placed. NavigateBack only closes the current
 * screen through the optional close service. Any other action replaces the whole back stack. If a
 * SymbolOverviewViewModel is anywhere on the current stack, the new stack ends with that overview
 * for the given symbol. Otherwise it holds just the trade app. In both cases NavigateToOrders
 * picks the Orders tab and every other action picks the Trade tab.
 */
#nullable enable
using Core.Container;
using Mobile.ViewModels.Apps.TradeApp.SymbolOverview;
using Mobile.ViewModels.Apps.TradeApp.TradeTabs;
using Mobile.ViewModels.Services.Navigation.CloseScreen;

namespace Mobile.ViewModels.Services.Navigation;

/// <inheritdoc />
[Export(typeof(IAfterOrderPlaceNavigationService))]
public sealed class AfterOrderPlaceNavigationService : IAfterOrderPlaceNavigationService
{
    private readonly IBackStackInformationService _backStackInformationService;
    private readonly INavigationService _navigationService;

    public AfterOrderPlaceNavigationService(IBackStackInformationService backStackInformationService, INavigationService navigationService)
    {
        _backStackInformationService = backStackInformationService;
        _navigationService = navigationService;
    }

    public void NavigateTo(AfterPlaceOrderNavigationAction afterPlaceOrderNavigationAction, string symbolName, ICloseScreenService? closeScreenService)
    {
        if (afterPlaceOrderNavigationAction == AfterPlaceOrderNavigationAction.NavigateBack)
        {
            // With no close service, NavigateBack does nothing at all.
            if (closeScreenService != null)
            {
                closeScreenService.Close();
            }
            return;
        }

        // This is an exact type match, so a subclass of SymbolOverviewViewModel on the stack does
        // not count.
        if (_backStackInformationService.ContainsExactType(typeof(SymbolOverviewViewModel)))
        {
            var tabKind = afterPlaceOrderNavigationAction == AfterPlaceOrderNavigationAction.NavigateToOrders
                ? SymbolOverviewTabs.Orders
                : SymbolOverviewTabs.Trade;
            // TradeApp.Create puts a parameterless TradeAppViewModel root below the overview
            // unless the overview type is assignable to TradeAppViewModel.
            var backStackConfiguration = BackStackConfigurationFactory.TradeApp.Create<SymbolOverviewViewModel>(new SymbolOverviewViewModelParameters
            {
                SymbolName = symbolName,
                DesiredTabKind = tabKind,
            });

            _navigationService.SetBackStack(backStackConfiguration);
        }
        else
        {
            var tabKind = afterPlaceOrderNavigationAction == AfterPlaceOrderNavigationAction.NavigateToOrders
                ? TradeTabs.Orders
                : TradeTabs.Trade;
            var parameter = new TradeAppViewModelParameters { DesiredTabKind = tabKind };

            _navigationService.SetBackStack(typeof(TradeAppViewModel), parameter);
        }
    }
}
