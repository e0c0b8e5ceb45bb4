/*
 * Defines the phone variant of the balance line view model. It adds nothing of its own and passes
 * every dependency, including the page view model factories, straight to BalanceLineViewModel.
 */
using Core.Container;
using Mobile.Domain.Parameters;
using Mobile.ViewModels.Apps.TradeApp.Bonuses;

namespace Mobile.ViewModels.Controls.BalanceLine;
     
/// <summary>
/// Exported as a new object for IBalanceLineViewModel, so each resolution gets its own instance;
/// being sealed, no further variants can derive from it.
/// </summary>
[Export(InstanceKind.NewObject, As = typeof(IBalanceLineViewModel))]
public sealed class PhoneBalanceLineViewModel : BalanceLineViewModel
{
    /// <summary>
    /// Arguments are forwarded positionally, so their order here must match the base constructor's
    /// parameter order.
    /// </summary>
    public PhoneBalanceLineViewModel(
        IBalanceLineVisibilityService balanceLineVisibilityService,
        IBalanceLineVisibleOnCurrentScreenService balanceLineVisibleOnCurrentScreenService,
        IBalanceLineShowStatusPanelSettingReporterService balanceLineShowStatusPanelSettingReporterService,
        IKeyboardBasedHideBalanceLineValueSource keyboardBasedHideBalanceLineValueSource,
        IBrokerConfigurationRepository brokerConfigurationRepository,
        IBalanceLineStateManager stateManager,
        Func<IBalancePageViewModel> balancePageViewModelFactory,
        Func<IBalanceInUsdPageViewModel> balanceInUsdPageViewModelFactory,
        Func<IFreeMarginPageViewModel> freeMarginPageViewModelFactory,
        Func<ITradingSessionsPageViewModel> tradingSessionsPageViewModelFactory,
        Func<IBonusesPageViewModel> bonusesPageViewModelFactory) 
        : base(balanceLineVisibilityService, balanceLineVisibleOnCurrentScreenService, 
            balanceLineShowStatusPanelSettingReporterService, keyboardBasedHideBalanceLineValueSource, 
            brokerConfigurationRepository, stateManager, balancePageViewModelFactory, balanceInUsdPageViewModelFactory, 
            freeMarginPageViewModelFactory, tradingSessionsPageViewModelFactory, bonusesPageViewModelFactory)
    {
    }
}
