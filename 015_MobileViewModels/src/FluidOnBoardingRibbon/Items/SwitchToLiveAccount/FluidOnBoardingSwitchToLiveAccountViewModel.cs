/*
 * Fixed ribbon item inviting the user to switch to a live account. Its title, accent colour, close
 * button and arrow never change. Tapping records an analytics event and asks the switch service to
 * try the switch, and the hide command force-hides the ribbon.
 */
using Core.Binding.Core;
using Core.Container;
using Mobile.Domain.Analytic;
using Mobile.Domain.Analytic.Events.Account;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.FluidOnBoardingRibbon.Infrastructure;
using Mobile.ViewModels.Services.Accounts;

namespace Mobile.ViewModels.FluidOnBoardingRibbon.Items.SwitchToLiveAccount;

[Export(withPublicInterfaces: typeof(IFluidOnBoardingSwitchToLiveAccountViewModel))]
public class FluidOnBoardingSwitchToLiveAccountViewModel : IFluidOnBoardingSwitchToLiveAccountViewModel
{
    private readonly IAnalyticService _analyticService;
    private readonly ISwitchToLiveAccountService _switchToLiveAccountService;

    public FluidOnBoardingSwitchToLiveAccountViewModel(
        ISwitchToLiveAccountService switchToLiveAccountService,
        IUserForceHideFluidOnboardingRibbonService forceHideFluidOnboardingRibbonService,
        IAnalyticService analyticService)
    {
        _switchToLiveAccountService = switchToLiveAccountService;
        _analyticService = analyticService;
        // The commands are built directly with MobileRelayCommand, not through a factory, and
        // Dispose disposes both. This class does not derive from ViewModel, so there is no base
        // Dispose to call.
        HideOnBoardingCommand = new MobileRelayCommand(forceHideFluidOnboardingRibbonService.ForceHideRibbon);
        TryToExecuteOnBoardingCommand = new MobileRelayCommand(TrySwitchToLive);
    }

    public IMobileCommand TryToExecuteOnBoardingCommand { get; }

    public IMobileCommand HideOnBoardingCommand { get; }

    public string Title => LocalizedStrings.MobileStrings.SwitchToLive;

    public FluidOnboardingRibbonState State => FluidOnboardingRibbonState.SwitchToLiveAccount;

    public FluidOnBoardingColor? Color => FluidOnBoardingColor.PositiveAccentColor;
    public string? CustomColor => null;

    public bool IsCloseButtonVisible => true;

    public bool IsNavigationArrowVisible => true;

    /// <summary>
    /// The click is tracked first, so it is recorded whether or not the service goes on to switch
    /// the account.
    /// </summary>
    private void TrySwitchToLive()
    {
        _analyticService.Track(new SwitchToLiveRibbonClickedAnalyticEvent());

        _switchToLiveAccountService.TryToSwitchToLive();
    }

    public void Dispose()
    {
        TryToExecuteOnBoardingCommand.Dispose();
        HideOnBoardingCommand.Dispose();
    }
}
