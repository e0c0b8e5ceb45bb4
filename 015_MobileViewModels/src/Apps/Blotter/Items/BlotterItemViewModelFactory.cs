/*
 * Turns each blotter item into the view model for its row. The container supplies one creation
 * delegate per row type. Create tests the item against the domain interfaces in a fixed order and
 * calls the first delegate that matches, so every call builds a new row view model. The factory
 * keeps no state beyond these delegates, which are set once in the constructor. Because it is
 * exported as a singleton, every blotter list shares the same instance and the same ordering
 * rules.
 */
using Core.Container;
using Mobile.Domain.Blotter.Events;
using Mobile.Domain.Blotter.Events.BrokerMessages;
using Mobile.Domain.Blotter.Events.FxStreetNews;
using Mobile.Domain.Blotter.Events.Trade;
using Mobile.ViewModels.Apps.Blotter.Items.AccountCreated;
using Mobile.ViewModels.Apps.Blotter.Items.BrokerMessages;
using Mobile.ViewModels.Apps.Blotter.Items.Copy;
using Mobile.ViewModels.Apps.Blotter.Items.CtidLogin;
using Mobile.ViewModels.Apps.Blotter.Items.EconomicCalendar;
using Mobile.ViewModels.Apps.Blotter.Items.FxStreetNews;
using Mobile.ViewModels.Apps.Blotter.Items.Target;
using Mobile.ViewModels.Apps.Blotter.Items.Trade;
using Mobile.ViewModels.Apps.Blotter.Items.Unknown;

namespace Mobile.ViewModels.Apps.Blotter.Items
{
    /// <summary>
    /// Picks the row view model by the item's domain interface; kinds without a row view model of
    /// their own get the plain unknown-item row.
    /// </summary>
    [Export(InstanceKind.Singleton, typeof(IBlotterItemViewModelFactory))]
    public sealed class BlotterItemViewModelFactory : IBlotterItemViewModelFactory
    {
        /// <summary>
        /// Each delegate builds a new row view model from a typed item, which is why Create narrows
        /// the item with type patterns before calling it.
        /// </summary>
        private readonly Func<IPositionClosedBlotterItem, PositionClosedItemViewModel> _positionClosed;
        private readonly Func<IPositionModifiedBlotterItem, PositionModifiedItemViewModel> _positionModified;
        private readonly Func<ICopyStrategyCreatedBlotterItem, CopyStrategyCreatedItemViewModel> _copyStrategyCreated;
        private readonly Func<ICopyStrategyChangedBlotterItem, CopyStrategyChangedItemViewModel> _copyStrategyChanged;
        private readonly Func<ICopyStrategyStartedBlotterItem, CopyStrategyStartedItemViewModel> _copyStrategyStarted;
        private readonly Func<ICopyStrategyStoppedBlotterItem, CopyStrategyStoppedItemViewModel> _copyStrategyStopped;
        private readonly Func<ICopyStrategyRemovedBlotterItem, CopyStrategyRemovedItemViewModel> _copyStrategyRemoved;
        private readonly Func<ICopyPaidCommissionsBlotterItem, CopyPaidCommissionsBlotterItemViewModel> _copyPaidCommissions;
        private readonly Func<ICopyReceivedCommissionsBlotterItem, CopyReceivedCommissionsBlotterItemViewModel> _copyReceivedCommissions;
        /// <summary>
        /// Takes a plain IBlotterItem because three copy-following kinds (created, started and
        /// stopped) share one row view model.
        /// </summary>
        private readonly Func<IBlotterItem, CopyFollowingItemViewModel> _copyFollowing;
        private readonly Func<ICtidLoginItem, CtidLoginItemViewModel> _ctidLogin;
        private readonly Func<IBrokerMessageAffectedSymbolNewsItem, BrokerNewsAffectedSymbolsItemViewModel> _brokerNewsAffectedSymbols;
        /// <summary>
        /// News, economic calendar, account-created and target items each have a dedicated row.
        /// Create tests them after the position, copy, login and broker-news kinds.
        /// </summary>
        private readonly Func<IFxStreetNewsItem, FxStreetNewsItemViewModel> _news;
        private readonly Func<IEconomicCalendarBlotterItem, EconomicCalendarItemViewModel> _economicCalendar;
        private readonly Func<IAccountCreatedItem, AccountCreatedItemViewModel> _accountCreated;
        private readonly Func<ITargetBlotterItem, TargetBlotterItemViewModel> _target;
        /// <summary>
        /// Fallback for any item that no other pattern matches, including a null item, because the
        /// discard pattern also matches null.
        /// </summary>
        private readonly Func<IBlotterItem, UnknownBlotterItemViewModel> _unknown;

        /// <summary>
        /// Every row type needs its delegate here. A new blotter item kind gets its own row only
        /// after a delegate is added here and a matching arm is added in Create.
        /// </summary>
        public BlotterItemViewModelFactory(
            Func<IPositionClosedBlotterItem, PositionClosedItemViewModel> positionClosed,
            Func<IPositionModifiedBlotterItem, PositionModifiedItemViewModel> positionModified,
            Func<ICopyStrategyCreatedBlotterItem, CopyStrategyCreatedItemViewModel> copyStrategyCreated,
            Func<ICopyStrategyChangedBlotterItem, CopyStrategyChangedItemViewModel> copyStrategyChanged,
            Func<ICopyStrategyStartedBlotterItem, CopyStrategyStartedItemViewModel> copyStrategyStarted,
            Func<ICopyStrategyStoppedBlotterItem, CopyStrategyStoppedItemViewModel> copyStrategyStopped,
            Func<ICopyStrategyRemovedBlotterItem, CopyStrategyRemovedItemViewModel> copyStrategyRemoved,
            Func<ICopyPaidCommissionsBlotterItem, CopyPaidCommissionsBlotterItemViewModel> copyPaidCommissions,
            Func<ICopyReceivedCommissionsBlotterItem, CopyReceivedCommissionsBlotterItemViewModel> copyReceivedCommissions,
            Func<IBlotterItem, CopyFollowingItemViewModel> copyFollowing,
            Func<ICtidLoginItem, CtidLoginItemViewModel> ctidLogin,
            Func<IBrokerMessageAffectedSymbolNewsItem, BrokerNewsAffectedSymbolsItemViewModel> brokerNewsAffectedSymbols,
            Func<IFxStreetNewsItem, FxStreetNewsItemViewModel> news,
            Func<IEconomicCalendarBlotterItem, EconomicCalendarItemViewModel> economicCalendar,
            Func<IAccountCreatedItem, AccountCreatedItemViewModel> accountCreated,
            Func<ITargetBlotterItem, TargetBlotterItemViewModel> target,
            Func<IBlotterItem, UnknownBlotterItemViewModel> unknown)
        {
            // Stored as given. Create calls the delegates without null checks, so a null delegate
            // throws only when an item of its kind arrives.
            _positionClosed = positionClosed;
            _positionModified = positionModified;
            _copyStrategyCreated = copyStrategyCreated;
            _copyStrategyChanged = copyStrategyChanged;
            _copyStrategyStarted = copyStrategyStarted;
            _copyStrategyStopped = copyStrategyStopped;
            _copyStrategyRemoved = copyStrategyRemoved;
            _copyPaidCommissions = copyPaidCommissions;
            _copyReceivedCommissions = copyReceivedCommissions;
            _copyFollowing = copyFollowing;
            _ctidLogin = ctidLogin;
            _brokerNewsAffectedSymbols = brokerNewsAffectedSymbols;
            _news = news;
            _economicCalendar = economicCalendar;
            _accountCreated = accountCreated;
            _target = target;
            _unknown = unknown;
        }

        /// <summary>
        /// Always returns a row view model: listed kinds get their own, and everything else,
        /// including null, gets the unknown row.
        /// </summary>
        public IBlotterItemViewModel Create(IBlotterItem blotterItem)
        {
            // Order matters, because the first matching arm wins. An item implementing two listed
            // interfaces, for example IPositionClosedBlotterItem and ITargetBlotterItem, gets the
            // position-closed row. The copy-following arm passes the original blotterItem because
            // an or-pattern cannot bind a variable. Type patterns don't match null, so null
            // reaches the discard arm and becomes an unknown row.
            return blotterItem switch
            {
                IPositionClosedBlotterItem item => _positionClosed(item),
                IPositionModifiedBlotterItem item => _positionModified(item),
                ICopyStrategyCreatedBlotterItem item => _copyStrategyCreated(item),
                ICopyStrategyChangedBlotterItem item => _copyStrategyChanged(item),
                ICopyStrategyStartedBlotterItem item => _copyStrategyStarted(item),
                ICopyStrategyStoppedBlotterItem item => _copyStrategyStopped(item),
                ICopyStrategyRemovedBlotterItem item => _copyStrategyRemoved(item),
                ICopyPaidCommissionsBlotterItem item => _copyPaidCommissions(item),
                ICopyReceivedCommissionsBlotterItem item => _copyReceivedCommissions(item),
                ICopyFollowingCreatedBlotterItem or ICopyFollowingStartedBlotterItem or ICopyFollowingStoppedBlotterItem => _copyFollowing(blotterItem),
                ICtidLoginItem item => _ctidLogin(item),
                IBrokerMessageAffectedSymbolNewsItem item => _brokerNewsAffectedSymbols(item),
                IFxStreetNewsItem item => _news(item),
                IEconomicCalendarBlotterItem item => _economicCalendar(item),
                IAccountCreatedItem item => _accountCreated(item),
                ITargetBlotterItem item => _target(item),
                _ => _unknown(blotterItem),
            };
        }
    }
}
