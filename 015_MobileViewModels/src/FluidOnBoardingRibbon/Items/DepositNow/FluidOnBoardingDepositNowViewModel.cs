/*
 * Ribbon item that prompts a live account to deposit. Its main command opens the funds management
 * app on the deposits tab, and its close command reports a user hide. The main command is enabled
 * only while the current broker configuration allows funds management, and the configuration
 * change event keeps that state current until Dispose unsubscribes.
 */
using Core.Binding.Core;
using Core.Container;
using JetBrains.Annotations;
using Mobile.Domain.Parameters;
using Mobile.Domain.Services.App;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.FundsManagementApp;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.FluidOnBoardingRibbon.Infrastructure;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.FluidOnBoardingRibbon.Items.DepositNow
{
    [Export(InstanceKind.PerDependency, typeof(IFluidOnBoardingDepositNowViewModel))]
    public sealed class FluidOnBoardingDepositNowViewModel : IFluidOnBoardingDepositNowViewModel
    {
        private readonly IBrokerConfigurationRepository _brokerConfigurationRepository;
        private readonly IMultiAppNavigationService _multiAppNavigationService;
        
        public FluidOnBoardingDepositNowViewModel(
            IBrokerConfigurationRepository brokerConfigurationRepository,
            IMultiAppNavigationService multiAppNavigationService,
            IUserForceHideFluidOnboardingRibbonService userForceHideFluidOnboardingRibbonService)
        {
            _multiAppNavigationService = multiAppNavigationService;
            _brokerConfigurationRepository = brokerConfigurationRepository;

            // Closing goes through the hide service; the event source shown earlier raises
            // UserHideSwitchToLiveRibbon, which sets the force-hide flag.
            HideOnBoardingCommand = new MobileRelayCommand(userForceHideFluidOnboardingRibbonService.ForceHideRibbon);
            TryToExecuteOnBoardingCommand = new MobileRelayCommand(Deposit, CanDeposit);

            _brokerConfigurationRepository.CurrentBrokerConfigurationChanged += OnCurrentBrokerConfigurationChanged;
        }

        [NotNull]
        public IMobileCommand TryToExecuteOnBoardingCommand { get; }

        [NotNull]
        public IMobileCommand HideOnBoardingCommand { get; }

        public string Title => MobileStrings.FluidOnboardingRibbon_DepositNowToStartTrading;

        public FluidOnboardingRibbonState State => FluidOnboardingRibbonState.DepositNow;
        
        public FluidOnBoardingColor? Color => FluidOnBoardingColor.PositiveAccentColor;
        
        public string CustomColor => null;

        public bool IsCloseButtonVisible => true;

        public bool IsNavigationArrowVisible => true;

        /// <summary>
        /// CanDeposit reads the current configuration on each query, so the command only needs to
        /// be told to query again.
        /// </summary>
        private void OnCurrentBrokerConfigurationChanged()
        {
            TryToExecuteOnBoardingCommand.RaiseCanExecuteChanged();
        }

        private void Deposit()
        {
            _multiAppNavigationService.NavigateTo(AppKind.FundsManagement, new FundsManagementViewModelParameters { DesiredTabKind = FundsManagementTabKind.Deposits });
        }

        private bool CanDeposit()
        {
            return _brokerConfigurationRepository.CurrentBrokerConfiguration.IsFundsManagementEnabled;
        }

        /// <summary>
        /// Unsubscribes first so that a configuration change cannot reach a disposed command, then
        /// disposes both commands.
        /// </summary>
        public void Dispose()
        {
            _brokerConfigurationRepository.CurrentBrokerConfigurationChanged -= OnCurrentBrokerConfigurationChanged;
            TryToExecuteOnBoardingCommand.Dispose();
            HideOnBoardingCommand.Dispose();
        }
    }
}
