/*
 * Maps each blotter item to a row kind, and each kind to a layout ID and a view-holder factory.
 * BlotterAppView uses it to build the right row for every feed item. GetItemKind picks the kind,
 * and the base TemplateSelectorBase presumably looks the kind up in the two dictionaries.
 */
using System.Collections.Generic;
using Mobile.Droid.miriNex.Views.Blotter.Copy;
using Mobile.Droid.miriNex.Views.Controls;
using Mobile.ViewModels.Apps.Blotter.Items.AccountCreated;
using Mobile.ViewModels.Apps.Blotter.Items.BrokerMessages;
using Mobile.ViewModels.Apps.Blotter.Items.Copy;
using Mobile.ViewModels.Apps.Blotter.Items.CtidLogin;
using Mobile.ViewModels.Apps.Blotter.Items.EconomicCalendar;
using Mobile.ViewModels.Apps.Blotter.Items.FxStreetNews;
using Mobile.ViewModels.Apps.Blotter.Items.Target;

namespace Mobile.Droid.miriNex.Views.Blotter
{
    /// <summary>
    /// Picks the blotter row for an item: the account-created, copy-following, sign-in, news (a broker message's with its
    /// affected symbols button), economic calendar and
    /// trading signal rows, else the plain row with the event's kind and time.
    /// </summary>
    public class BlotterItemTemplateSelector : TemplateSelectorBase<BlotterItemKind>
    {
        protected override BlotterItemKind GetItemKind(object item)
        {
            // Cases are tried top to bottom and the first matching interface wins. An item
            // implementing both IBrokerNewsAffectedSymbolsItemViewModel and
            // IFxStreetNewsItemViewModel therefore becomes BrokerNewsAffectedSymbols, never News.
            // A null item, or one matching none of the interfaces, falls through to Plain.
            return item switch
            {
                IAccountCreatedItemViewModel => BlotterItemKind.AccountCreated,
                ICopyFollowingViewModel => BlotterItemKind.CopyFollowing,
                ICtidLoginItemViewModel => BlotterItemKind.CtidLogin,
                IBrokerNewsAffectedSymbolsItemViewModel => BlotterItemKind.BrokerNewsAffectedSymbols,
                IFxStreetNewsItemViewModel => BlotterItemKind.News,
                IEconomicCalendarItemViewModel => BlotterItemKind.EconomicCalendar,
                ITargetBlotterItemViewModel => BlotterItemKind.Target,
                _ => BlotterItemKind.Plain
            };
        }

        /// <summary>
        /// Every kind that GetItemKind can return has an entry here. A new kind needs a layout
        /// entry here and a factory entry in the dictionary below.
        /// </summary>
        protected override Dictionary<BlotterItemKind, int> ViewKindToLayoutIdDictionary { get; } = new()
        {
            { BlotterItemKind.Plain, Resource.Layout.blotter_item },
            { BlotterItemKind.AccountCreated, Resource.Layout.blotter_account_created_item },
            { BlotterItemKind.CopyFollowing, Resource.Layout.copy_following_strategy_provider_item },
            { BlotterItemKind.CtidLogin, Resource.Layout.blotter_login_item },
            { BlotterItemKind.News, Resource.Layout.blotter_news_item },
            { BlotterItemKind.BrokerNewsAffectedSymbols, Resource.Layout.blotter_broker_news_item },
            { BlotterItemKind.EconomicCalendar, Resource.Layout.blotter_economic_calendar_item },
            { BlotterItemKind.Target, Resource.Layout.blotter_target_item }
        };

        /// <summary>
        /// Each factory builds the holder that matches the layout of the same kind above. For
        /// example, Target pairs blotter_target_item with TargetItemViewHolder.
        /// </summary>
        protected override Dictionary<BlotterItemKind, ViewHolderFactory> ViewKindToViewHolderFactoryDictionary { get; } = new()
        {
            { BlotterItemKind.Plain, (view, context) => new BlotterItemViewHolder(view, context) },
            { BlotterItemKind.AccountCreated, (view, context) => new AccountCreatedItemViewHolder(view, context) },
            { BlotterItemKind.CopyFollowing, (view, context) => new CopyFollowingStrategyProviderItemViewHolder(view, context) },
            { BlotterItemKind.CtidLogin, (view, context) => new CtidLoginItemViewHolder(view, context) },
            { BlotterItemKind.News, (view, context) => new NewsItemViewHolder(view, context) },
            { BlotterItemKind.BrokerNewsAffectedSymbols, (view, context) => new BrokerNewsItemViewHolder(view, context) },
            { BlotterItemKind.EconomicCalendar, (view, context) => new EconomicCalendarItemViewHolder(view, context) },
            { BlotterItemKind.Target, (view, context) => new TargetItemViewHolder(view, context) }
        };
    }
}
