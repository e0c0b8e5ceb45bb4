/*
 * Menu item that opens the add-funds screen for one follower. It shows itself only while the
 * strategy provider is not paused and the follower is not closing, waiting for a signal, or
 * stopping. It re-checks this whenever the follower or its strategy provider raises Updated.
 */
using Core.Binding.Core;
using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain.Copy.Followers;
using Mobile.Domain.Copy.StrategyProviders;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.CopyApp.Copying.AddFunds;
using Mobile.ViewModels.Commands.Navigation;
using Mobile.ViewModels.Controls.ActionMenu;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.ActionMenu.MenuItems
{
    [Export(InstanceKind.Transient, typeof(IAddFundsMenuItemViewModel))]
    public class AddFundsMenuItemViewModel : ActionMenuItemViewModel, IAddFundsMenuItemViewModel
    {
        private readonly IFollower _follower;
        private readonly IFollowerAccountAvailabilityProvider _followerAccountAvailabilityProvider;

        public AddFundsMenuItemViewModel(IFollower follower, ActionMenuLocation actionMenuLocation,
            INavigationCommandFactory navigationCommandFactory,
            IFollowerAccountAvailabilityProvider followerAccountAvailabilityProvider)
        {
            _follower = follower;
            _followerAccountAvailabilityProvider = followerAccountAvailabilityProvider;
            var commandParameter = new AddFundsViewModelParameter
            {
                Follower = _follower,
                ActionMenuLocation = actionMenuLocation
            };

            // The navigation command asks CanExecute before running, so it also checks account
            // availability, which visibility alone does not check.
            var command = navigationCommandFactory.Create(typeof(AddFundsViewModel), CanExecute, commandParameter);
            Command = command;
            
            // The visibility is computed once here, before any subscription exists. Events only
            // keep it current after this point.
            IsVisible = CanExecuteNavigation();

            // Both events are needed because CanExecuteNavigation reads the follower's status and
            // the provider's status.
            _follower.Updated += UpdateVisibility;
            _follower.StrategyProvider.Updated += UpdateVisibility;
        }

        public override string Caption => MobileStrings.AddFunds.ToTitleCase();

        public override IMobileCommand Command { get; }

        private void UpdateVisibility()
        {
            IsVisible = CanExecuteNavigation();
            // Raising CanExecuteChanged makes bound controls query CanExecute again, so the
            // enabled state follows the same change as IsVisible.
            Command.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Visibility ignores account availability, so the item can be visible yet disabled when
        /// the follower's account is not available.
        /// </summary>
        private bool CanExecute() => _followerAccountAvailabilityProvider.IsFollowerAvailableForNotOAuthBuild(_follower) && CanExecuteNavigation();

        /// <summary>
        /// For example, a Paused provider gives false whatever the follower status is. An active
        /// provider with status StoppingOperation also gives false.
        /// </summary>
        private bool CanExecuteNavigation() =>
            _follower.StrategyProvider.Status != StrategyProviderStatus.Paused
            && _follower.FollowerStatus is not (FollowerStatus.CloseAndStopOut
                or FollowerStatus.ClosedAndWaitForSignal
                or FollowerStatus.StoppingOperation);

        /// <summary>
        /// Unsubscribing matters because the follower's events keep a reference to this item.
        /// Without it, later updates would call into a disposed command.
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
