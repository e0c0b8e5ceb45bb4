/*
 * Formats the daily account status push. The title is the broker short title plus the login, and
 * the body is an equity summary followed by a trade-now line. Two actions lead to the account's
 * watchlists and alert settings routes.
 */
using System;
using Core.Container;
using Mobile.LocalizedStrings.Notifications;

namespace Mobile.Infrastructure.Pushes.Messages.Notifications.Formers
{
	[Export(InstanceKind.Singleton, typeof(IPushCreator))]
    public class DailyEquityPushCreator : PushCreatorBase
    {
        #region Overrides of PushCreatorBase

        public override string TypeValue => "DAILY_ACCOUNT_STATUS";

        public override string GetShortBrokerTitle(IPushParser parser)
        {
           // Returning null makes PushTranslator.GetPushTitles use the message title alone with a
           // null subtitle. The broker short title is already part of that title.
           return null;
        }

        public override string GetMessageTitle(IPushParser parser)
        {
            // For example, ShortBrokerTitle "B1" and login "1001" give the title "B1 1001".
            return $"{parser.ShortBrokerTitle} {parser.AccountLogin}";
        }

        public override string GetMessageBody(IPushParser parser)
        {
            // The longer template is used only when a margin level percentage was received. It
            // takes currency, equity, free margin and margin level as arguments 0 to 3; the
            // shorter template takes only currency and equity.
            var messageBody = parser.IsMarginLevelPercentReceived ?
                string.Format(MobileNotificationStrings.Equity_0_1_FreeMargin_0_2_MarginLevel_3_Percent_Push, parser.Currency, parser.Equity, parser.FreeMargin, parser.MarginLevelPercent) :
                string.Format(MobileNotificationStrings.Equity_0_1_Push, parser.Currency, parser.Equity);

            // The trade-now line is appended after Environment.NewLine whichever template was
            // used.
            messageBody += Environment.NewLine + MobileNotificationStrings.TradeNowPush;

            return messageBody;
        }

        public override string GetFirstActionTitle()
        {
            return MobileNotificationStrings.LaunchApplication;
        }

        public override string GetFirstActionLink(IPushParser parser)
        {
            // Builds the link from the "watchlists" route through GetLinkWithAccount, together
            // with the parser.
            return GetLinkWithAccount("watchlists", parser);
        }

        public override string GetSecondActionTitle()
        {
            return MobileNotificationStrings.SetAlertsButton;
        }

        public override string GetSecondActionLink(IPushParser parser)
        {
            return GetLinkWithAccount("settings/alerts", parser);
        }

        #endregion
    }
}
