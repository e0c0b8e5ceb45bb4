/*
 * Builds the fixed set of five action menu items for one follower at one menu location. Each item
 * comes from its own injected factory, which receives the same follower and location. The provider
 * owns the items until it is disposed. The container creates a new provider on every resolve, so
 * each follower menu gets its own items. Dispose passes disposal on to every item, which ends
 * their event subscriptions.
 */
using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain.Copy.Followers;
using Mobile.ViewModels.Apps.CopyApp.Copying.ActionMenu.MenuItems;
using Mobile.ViewModels.Controls.ActionMenu;
using System;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.ActionMenu
{
    [Export(InstanceKind.Transient, typeof(IFollowerActionMenuItemsProvider))]
    public class FollowerActionMenuItemsProvider : IFollowerActionMenuItemsProvider, IDisposable
    {
        public FollowerActionMenuItemsProvider(
            IFollower follower,
            ActionMenuLocation actionMenuLocation,
            Func<IFollower, ActionMenuLocation, IAddFundsMenuItemViewModel> addFundsToFollowerCommandFactory,
            Func<IFollower, ActionMenuLocation, IRemoveFundsMenuItemViewModel> removeFundsFromFollowerCommandFactory,
            Func<IFollower, ActionMenuLocation, ISetEquityStopLossMenuItemViewModel> setEquityStopLossCommandFactory,
            Func<IFollower, ActionMenuLocation, IStopCopyingMenuItemViewModel> stopCopyingCommandFactory,
            Func<IFollower, ActionMenuLocation, IRestartCopyingMenuItemViewModel> restartCopyingCommandFactory)
        {
            // All five items are always created; each decides its own visibility, and hidden items
            // stay in the array.
            MenuItems = new IActionMenuItemViewModel[]
            {
                addFundsToFollowerCommandFactory(follower, actionMenuLocation),
                removeFundsFromFollowerCommandFactory(follower, actionMenuLocation),
                setEquityStopLossCommandFactory(follower, actionMenuLocation),
                stopCopyingCommandFactory(follower, actionMenuLocation),
                restartCopyingCommandFactory(follower, actionMenuLocation)
            };
        }

        public IActionMenuItemViewModel[] MenuItems { get; }

        public void Dispose() => MenuItems.DisposeAll();
    }
}
