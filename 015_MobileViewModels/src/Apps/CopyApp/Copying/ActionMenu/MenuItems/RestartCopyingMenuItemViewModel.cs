/*
 * Menu item that opens the restart-copying screen. It applies only to a follower that is closed
 * and waiting for a signal, and only when the strategy provider is active and has details. A
 * collateral calculator must also allow the restart. Visibility is recomputed on follower or
 * provider updates, and the command adds an account-availability check.
 */
using Core.Binding.Core;
using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain.Copy.Followers;
using Mobile.Domain.Copy.Followers.CopyingManagement.RestartCopying;
using Mobile.Domain.Copy.StrategyProviders;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.CopyApp.Copying.RestartCopying;
using Mobile.ViewModels.Commands.Navigation;
using Mobile.ViewModels.Controls.ActionMenu;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.ActionMenu.MenuItems
{
    [Export(InstanceKind.Transient, typeof(IRestartCopyingMenuItemViewModel))]
    public class RestartCopyingMenuItemViewModel : ActionMenuItemViewModel, IRestartCopyingMenuItemViewModel
    {
        private readonly IFollower _follower;
        private readonly IFollowerAccountAvailabilityProvider _followerAccountAvailabilityProvider;
        /// <summary>
        /// The collateral rule raises no event of its own. Its answer is read again only when the
        /// follower or provider raises Updated.
        /// </summary>
        private readonly IRestartCopyingAllowedByCollateralFlagCalculator _restartCopyingAllowedByCollateralFlagCalculator;

        public RestartCopyingMenuItemViewModel(
            IFollower follower, 
            ActionMenuLocation actionMenuLocation, 
            INavigationCommandFactory navigationCommandFactory, 
            IRestartCopyingAllowedByCollateralFlagCalculator restartCopyingAllowedByCollateralFlagCalculator,
            IFollowerAccountAvailabilityProvider followerAccountAvailabilityProvider)
        {
            _follower = follower;
            _restartCopyingAllowedByCollateralFlagCalculator = restartCopyingAllowedByCollateralFlagCalculator;
            _followerAccountAvailabilityProvider = followerAccountAvailabilityProvider;

            var commandParameter = new RestartCopyingViewModelParameter(_follower, actionMenuLocation);
            var command = navigationCommandFactory.Create(typeof(RestartCopyingViewModel), CanExecute, commandParameter);
            Command = command;

            IsVisible = CanExecuteNavigation();

            _follower.Updated += UpdateVisibility;
            _follower.StrategyProvider.Updated += UpdateVisibility;
        }

        public override string Caption => MobileStrings.RestartCopying.ToTitleCase();

        public override IMobileCommand Command { get; }

        private void UpdateVisibility()
        {
            IsVisible = CanExecuteNavigation();
            Command.RaiseCanExecuteChanged();
        }

        private bool CanExecute() => _followerAccountAvailabilityProvider.IsFollowerAvailableForNotOAuthBuild(_follower) && CanExecuteNavigation();

        /// <summary>
        /// The conditions short-circuit in order, so the calculator runs only when the first three
        /// pass. For example, with an Active provider and a ClosedAndWaitForSignal follower, the
        /// calculator returning false hides the item.
        /// </summary>
        private bool CanExecuteNavigation() => _follower.StrategyProvider.Details != null
                                               && _follower.StrategyProvider.Status == StrategyProviderStatus.Active
                                               && _follower.FollowerStatus == FollowerStatus.ClosedAndWaitForSignal
                                               && _restartCopyingAllowedByCollateralFlagCalculator.CanRestartCopy(_follower);

        /// <summary>
        /// The calculator is not owned by this item, so it is not disposed here.
        /// </summary>
        public override void Dispose()
        {
            _follower.Updated -= UpdateVisibility;
            _follower.StrategyProvider.Updated -= UpdateVisibility;
            Command.Dispose();
            base.Dispose();
        }
    }
}
