/*
 * Menu item that opens the stop-copying screen for one follower. It is shown only while the
 * provider is not paused and the follower's subscription is created. It recomputes visibility on
 * follower and provider updates. The command additionally requires the follower's account to be
 * available.
 */
using Core.Binding.Core;
using Core.Container;
using Mobile.Domain.Copy.Followers;
using Mobile.Domain.Copy.StrategyProviders;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.CopyApp.Copying.StopCopying;
using Mobile.ViewModels.Commands.Navigation;
using Mobile.ViewModels.Controls.ActionMenu;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.ActionMenu.MenuItems
{
    [Export(InstanceKind.Transient, typeof(IStopCopyingMenuItemViewModel))]
    public class StopCopyingMenuItemViewModel : ActionMenuItemViewModel, IStopCopyingMenuItemViewModel
    {
        private readonly IFollower _follower;
        private readonly IFollowerAccountAvailabilityProvider _followerAccountAvailabilityProvider;

        public StopCopyingMenuItemViewModel(IFollower follower, INavigationCommandFactory navigationCommandFactory, IFollowerAccountAvailabilityProvider followerAccountAvailabilityProvider)
        {
            _follower = follower;
            _followerAccountAvailabilityProvider = followerAccountAvailabilityProvider;
            // Only the follower is passed on; this item carries no menu location into the screen.
            var commandParameter = new StopCopyingViewModelParameter
            {
                Follower = _follower
            };
            var command = navigationCommandFactory.Create(typeof(StopCopyingViewModel), CanExecute, commandParameter);
            Command = command;

            IsVisible = CanExecuteNavigation();

            _follower.Updated += UpdateVisibility;
            _follower.StrategyProvider.Updated += UpdateVisibility;
        }

        public override string Caption => MobileStrings.Stop_Copying;

        public override IMobileCommand Command { get; }

        private bool CanExecute() => _followerAccountAvailabilityProvider.IsFollowerAvailableForNotOAuthBuild(_follower) && CanExecuteNavigation();

        /// <summary>
        /// IsVisible and the command's enabled state are refreshed together whenever either watched
        /// object raises Updated.
        /// </summary>
        private void UpdateVisibility()
        {
            IsVisible = CanExecuteNavigation();
            Command.RaiseCanExecuteChanged();
        }

        private bool CanExecuteNavigation()
        {
            if (_follower.StrategyProvider.Status == StrategyProviderStatus.Paused)
            {
                return false;
            }

            // Other statuses, such as ClosedAndWaitForSignal, hide this item; that is the state in
            // which the restart item can appear instead.
            return _follower.FollowerStatus == FollowerStatus.SubscriptionIsCreated;
        }

        public override void Dispose()
        {
            _follower.Updated -= UpdateVisibility;
            _follower.StrategyProvider.Updated -= UpdateVisibility;
            Command.Dispose();
            base.Dispose();
        }
    }
}
