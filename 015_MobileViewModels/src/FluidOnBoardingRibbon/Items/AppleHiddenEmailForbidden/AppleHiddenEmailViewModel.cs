/*
 * Ribbon item for the hidden Apple email issue, with a fixed title and negative accent color. It
 * shows a navigation arrow but no close button, and its command opens the hidden email page.
 */
using Core.Binding.Core;
using Core.Container;
using JetBrains.Annotations;
using Mobile.Domain.Parameters;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.AppleHiddenEmailPage;
using Mobile.ViewModels.Commands.Navigation;
using Mobile.ViewModels.FluidOnBoardingRibbon.Infrastructure;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.FluidOnBoardingRibbon.Items.AppleHiddenEmailForbidden
{
    [Export(InstanceKind.PerDependency, typeof(IAppleHiddenEmailViewModel))]
    public sealed class AppleHiddenEmailViewModel : IAppleHiddenEmailViewModel
    {
        public AppleHiddenEmailViewModel(IBrokerConfigurationRepository brokerConfigurationRepository, IMultiAppNavigationService multiAppNavigationService, INavigationCommandFactory navigationCommandFactory, IUserForceHideFluidOnboardingRibbonService userForceHideFluidOnboardingRibbonService)
        {
            // Created by the navigation factory for the AppleHiddenEmailPageViewModel page.
            TryToExecuteOnBoardingCommand = navigationCommandFactory.Create(typeof(AppleHiddenEmailPageViewModel));
        }

        [NotNull]
        public IMobileCommand TryToExecuteOnBoardingCommand { get; }

        /// <summary>
        /// Null, matching the hidden close button, so this item offers no command to dismiss it.
        /// </summary>
        [CanBeNull]
        public IMobileCommand HideOnBoardingCommand => null;

        public string Title => MobileStrings.HiddenEmailRibbonText;

        public FluidOnboardingRibbonState State => FluidOnboardingRibbonState.RibbonAppleHiddenAccountUsedIssue;

        public FluidOnBoardingColor? Color => FluidOnBoardingColor.NegativeAccentColor;

        public string CustomColor => null;

        public bool IsCloseButtonVisible => false;

        public bool IsNavigationArrowVisible => true;

        /// <summary>
        /// Disposes the navigation command this instance created.
        /// </summary>
        public void Dispose()
        {
            TryToExecuteOnBoardingCommand.Dispose();
        }
    }
}
