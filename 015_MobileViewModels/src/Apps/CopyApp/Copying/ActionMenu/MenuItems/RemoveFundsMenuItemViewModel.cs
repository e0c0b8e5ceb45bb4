/*
 * Menu item that opens the remove-funds screen for one follower. It is shown unless the follower
 * is stopping or its known balance is not positive. It watches follower updates and invalidations
 * of a balance source that it creates itself and disposes itself.
 */
using System;
using Core.Binding.Core;
using Core.Container;
using Mobile.Domain.Copy.Followers;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.CopyApp.Copying.RemoveFunds;
using Mobile.ViewModels.Commands.Navigation;
using Mobile.ViewModels.Controls.ActionMenu;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.ActionMenu.MenuItems
{
    [Export(InstanceKind.Transient, typeof(IRemoveFundsMenuItemViewModel))]
    public class RemoveFundsMenuItemViewModel : ActionMenuItemViewModel, IRemoveFundsMenuItemViewModel
    {
        private readonly IFollower _follower;
        private readonly IFollowerAccountAvailabilityProvider _followerAccountAvailabilityProvider;
        private readonly IFollowerBalanceValueSource _followerBalanceValueSource;

        public RemoveFundsMenuItemViewModel(
            IFollower follower,
            ActionMenuLocation actionMenuLocation,
            INavigationCommandFactory navigationCommandFactory,
            Func<IFollower, IFollowerBalanceValueSource> followerBalanceValueSourceFactory,
            IFollowerAccountAvailabilityProvider followerAccountAvailabilityProvider)
        {
            _follower = follower;
            _followerAccountAvailabilityProvider = followerAccountAvailabilityProvider;
            // This item creates the balance source for its own use, so it is responsible for
            // disposing it.
            _followerBalanceValueSource = followerBalanceValueSourceFactory(follower);

            // The screen receives only the follower's Id, not the follower object.
            var commandParameter = new RemoveFundsViewModelParameter
            {
                FollowerId = _follower.Id,
                ActionMenuLocation = actionMenuLocation
            };

            var command = navigationCommandFactory.Create(typeof(RemoveFundsViewModel), CanExecute, commandParameter);
            Command = command;

            IsVisible = CanExecuteNavigation();

            _follower.Updated += UpdateVisibility;
            // Balance changes arrive as Invalidated on the value source, not through the strategy
            // provider, which this item does not watch.
            _followerBalanceValueSource.Invalidated += UpdateVisibility;
        }
        
        public override string Caption => MobileStrings.RemoveFunds;

        public override IMobileCommand Command { get; }

        private void UpdateVisibility()
        {
            IsVisible = CanExecuteNavigation();
            Command.RaiseCanExecuteChanged();
        }

        private bool CanExecute() => _followerAccountAvailabilityProvider.IsFollowerAvailableForNotOAuthBuild(_follower) && CanExecuteNavigation();

        /// <summary>
        /// An unknown balance (null) counts as allowed. For example, a null balance gives true, 0
        /// gives false and 12.5 gives true, provided the status is not StoppingOperation.
        /// </summary>
        private bool CanExecuteNavigation() => _follower.FollowerStatus != FollowerStatus.StoppingOperation
            && _followerBalanceValueSource.Value is null or > 0;

        public override void Dispose()
        {
            _follower.Updated -= UpdateVisibility;
            _followerBalanceValueSource.Invalidated -= UpdateVisibility;
            // The handler is detached first so the source cannot call back while it is being
            // disposed.
            _followerBalanceValueSource.Dispose();
            Command.Dispose();
            base.Dispose();
        }
    }
}
