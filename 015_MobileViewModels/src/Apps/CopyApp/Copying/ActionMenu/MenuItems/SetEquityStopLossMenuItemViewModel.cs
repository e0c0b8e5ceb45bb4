/*
 * Menu item that opens the equity stop-loss screen for one follower. It is shown only when the
 * provider is not paused, the follower's subscription is created and its equity is known and
 * positive. It reacts to follower updates, provider updates and equity-source invalidations. It
 * owns the equity source it creates.
 */
using Core.Binding.Core;
using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain.Copy.Followers;
using Mobile.Domain.Copy.Followers.Equity;
using Mobile.Domain.Copy.StrategyProviders;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.CopyApp.Copying.SetEquityStopLoss;
using Mobile.ViewModels.Commands.Navigation;
using Mobile.ViewModels.Controls.ActionMenu;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.ActionMenu.MenuItems
{
    [Export(InstanceKind.Transient, typeof(ISetEquityStopLossMenuItemViewModel))]
    public class SetEquityStopLossMenuItemViewModel : ActionMenuItemViewModel, ISetEquityStopLossMenuItemViewModel
    {
        private readonly IFollower _follower;
        private readonly IFollowerAccountAvailabilityProvider _followerAccountAvailabilityProvider;
        private readonly IFollowerEquityValueSource _followerEquityValueSource;

        public SetEquityStopLossMenuItemViewModel(
            IFollower follower,
            ActionMenuLocation actionMenuLocation,
            INavigationCommandFactory navigationCommandFactory,
            IFollowerEquityValueSourceFactory followerEquityValueSourceFactory,
            IFollowerAccountAvailabilityProvider followerAccountAvailabilityProvider)
        {
            _follower = follower;
            _followerAccountAvailabilityProvider = followerAccountAvailabilityProvider;
            // A factory creates the equity source for this follower. The item owns it and disposes
            // it in Dispose.
            _followerEquityValueSource = followerEquityValueSourceFactory.Create(follower);

            var commandParameter = new SetEquityStopLossViewModelParameter
            {
                FollowerId = follower.Id,
                ActionMenuLocation = actionMenuLocation
            };

            var command = navigationCommandFactory.Create(typeof(SetEquityStopLossViewModel), CanExecute, commandParameter);
            Command = command;

            IsVisible = CanExecuteNavigation();

            _follower.Updated += UpdateVisibility;
            _follower.StrategyProvider.Updated += UpdateVisibility;
            // Equity changes arrive only through this event, so without it the item would keep
            // showing a stale state after the equity changed.
            _followerEquityValueSource.Invalidated += UpdateVisibility;
        }

        public override string Caption => MobileStrings.EquityStopLoss;

        public override IMobileCommand Command { get; }

        private void UpdateVisibility()
        {
            IsVisible = CanExecuteNavigation();
            Command.RaiseCanExecuteChanged();
        }

        private bool CanExecute() => _followerAccountAvailabilityProvider.IsFollowerAvailableForNotOAuthBuild(_follower) && CanExecuteNavigation();

        private bool CanExecuteNavigation()
        {
            // A paused provider hides the item without reading equity at all.
            if (_follower.StrategyProvider.Status == StrategyProviderStatus.Paused)
            {
                return false;
            }

            var equity = _followerEquityValueSource.Value;
            // Unlike the remove-funds item, a null value fails here. Null, 0 and -5 all give
            // false, while 100 with status SubscriptionIsCreated gives true.
            return equity is > 0 && _follower.FollowerStatus == FollowerStatus.SubscriptionIsCreated;
        }

        public override void Dispose()
        {
            _follower.Updated -= UpdateVisibility;
            _follower.StrategyProvider.Updated -= UpdateVisibility;
            // All three handlers are removed before the equity source is disposed, so no
            // invalidation runs into a disposed command.
            _followerEquityValueSource.Invalidated -= UpdateVisibility;
            Command.Dispose();
            _followerEquityValueSource.Dispose();
            base.Dispose();
        }
    }
}
