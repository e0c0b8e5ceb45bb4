/*
 * Formats PENDING_ORDER_FILLED pushes. The body states the side, symbol, volume with units and the
 * price that fits the order type. The first action modifies the resulting position, and the second
 * opens a new market order for the same symbol; both are built through GetLinkWithAccount.
 */
using Core.Container;
using Mobile.Domain.Trade;
using Mobile.LocalizedStrings.Notifications;

namespace Mobile.Infrastructure.Pushes.Messages.Notifications.Formers
{
	[Export(InstanceKind.Singleton, typeof(IPushCreator))]
    public sealed class PendingOrderFilledPushCreator : PushCreatorBase
    {
        public override string TypeValue => "PENDING_ORDER_FILLED";

        #region Overrides of PushCreatorBase

        public override string GetMessageTitle(IPushParser parser)
        {
            return string.Format(MobileNotificationStrings.PendingOrderFilledCloudNotification_Title, parser.AccountType, parser.AccountLogin);
        }

        public override string GetMessageBody(IPushParser parser)
        {
            // The volume argument joins ExecutedVolume and SymbolMeasurementUnits with one space,
            // so "10" and "lots" become "10 lots".
            return string.Format(MobileNotificationStrings.PendingOrderFilledCloudNotification_Body, parser.TradeSide, parser.SymbolName, parser.ExecutedVolume + " " + parser.SymbolMeasurementUnits, GetPrice(parser));
        }

        public override string GetSecondActionLink(IPushParser parser)
        {
            // The symbol name goes into the route as is; "EURUSD" gives
            // "orders/create-market-order/EURUSD".
            return GetLinkWithAccount($"orders/create-market-order/{parser.SymbolName}", parser);
        }

        public override string GetFirstActionTitle()
        {
            return MobileNotificationStrings.ModifyPosition;
        }

        public override string GetSecondActionTitle()
        {
            return MobileNotificationStrings.PlaceNewOrder;
        }

        public override string GetFirstActionLink(IPushParser parser)
        {
            // A PositionId of 42 gives the route "positions/42/modify" before it is passed to
            // GetLinkWithAccount.
            return GetLinkWithAccount($"positions/{parser.PositionId}/modify", parser);
        }

        /// <summary>
        /// Picks the price to show. With no order type received it uses EntryPrice; Limit uses
        /// LimitPrice; Stop and StopLimit use StopPrice; any other order type falls back to
        /// EntryPrice.
        /// </summary>
        private static string GetPrice(IPushParser parser)
        {
            // Checked first, so OrderType is read only when the message carried an order type.
            if (!parser.IsOrderTypeReceived)
                return parser.EntryPrice;

            switch (parser.OrderType)
            {
                case OrderType.Limit: return parser.LimitPrice;
                case OrderType.Stop:
                case OrderType.StopLimit: return parser.StopPrice;
                default: return parser.EntryPrice;
            }
        }

        #endregion
    }
}
