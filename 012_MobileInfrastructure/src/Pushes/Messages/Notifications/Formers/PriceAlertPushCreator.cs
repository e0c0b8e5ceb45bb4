/*
 * Formats PRICE_ALERT pushes. The body reports the symbol, quote type, price and alert time, with
 * the user's alert text when one was received. The default link and the second action open a
 * market order for the symbol; the first action creates a new price alert for it.
 */
using Core.Container;
using Mobile.LocalizedStrings.Notifications;

namespace Mobile.Infrastructure.Pushes.Messages.Notifications.Formers
{
	[Export(InstanceKind.Singleton, typeof(IPushCreator))]
    public class PriceAlertPushCreator : PushCreatorBase
    {
        #region Overrides of PushCreatorBase

        public override string TypeValue => "PRICE_ALERT";

        public override string GetMessageTitle(IPushParser parser)
        {
            return string.Format(MobileNotificationStrings.PriceAlertCloudNotification_Title, parser.AccountType, parser.AccountLogin);
        }

        public override string GetMessageBody(IPushParser parser)
        {
            // The with-message template puts AlertMessage first, followed by symbol, quote type,
            // price and time. The no-message template takes those four as arguments 0 to 3.
            return parser.IsAlertMessageReceived
                ? string.Format(MobileNotificationStrings.PriceAlertCloudNotification_Body, parser.AlertMessage, parser.SymbolName, parser.QuoteType, parser.Price, parser.AlertTime)
                : string.Format(MobileNotificationStrings.PriceAlertCloudNotification_NoAlertMessageBody, parser.SymbolName, parser.QuoteType, parser.Price, parser.AlertTime);
        }

        public override string GetDefaultLink(IPushParser parser)
        {
            // The symbol "EURUSD" gives the route "orders/create-market-order/EURUSD", which is
            // then passed to GetLinkWithAccount.
            return GetLinkWithAccount($"orders/create-market-order/{parser.SymbolName}", parser);
        }

        public override string GetFirstActionLink(IPushParser parser)
        {
            return GetLinkWithAccount($"price-alerts/create/{parser.SymbolName}", parser);
        }

        public override string GetFirstActionTitle()
        {
            return MobileNotificationStrings.SetNewPriceAlert;
        }

        public override string GetSecondActionLink(IPushParser parser)
        {
            // Reuses GetDefaultLink, so tapping the push and pressing PlaceNewOrder lead to the
            // same link.
            return GetDefaultLink(parser);
        }

        public override string GetSecondActionTitle()
        {
            return MobileNotificationStrings.PlaceNewOrder;
        }

        #endregion
    }
}
