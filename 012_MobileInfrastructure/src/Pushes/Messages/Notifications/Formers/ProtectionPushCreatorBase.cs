/*
 * Shared formatting for pushes about filled protective orders. Subclasses supply TypeValue and a
 * localized protection type name that leads the title. This class fills in the body and two
 * actions, the deal details and a new market order for the symbol, both built through
 * GetLinkWithAccount.
 */
using Mobile.LocalizedStrings.Notifications;

namespace Mobile.Infrastructure.Pushes.Messages.Notifications.Formers
{
	public abstract class ProtectionPushCreatorBase : PushCreatorBase
    {
        #region Overrides of PushCreatorBase

        public override string GetMessageTitle(IPushParser parser)
        {
            // The title takes, in order, the protection type name, the account type and the login.
            return string.Format(MobileNotificationStrings.ProtectionCloudNotification_Title,ProtectionTypeName, parser.AccountType, parser.AccountLogin);
        }

        public override string GetMessageBody(IPushParser parser)
        {
            // Volume and units are joined by a space, as in PendingOrderFilledPushCreator. The
            // price shown is always ClosePrice.
            return string.Format(MobileNotificationStrings.ProtectionCloudNotification_Body, parser.TradeSide, parser.SymbolName, parser.ExecutedVolume + " " + parser.SymbolMeasurementUnits, parser.ClosePrice);
        }

        public override string GetFirstActionLink(IPushParser parser)
        {
            // A DealId of 42 gives the route "deal/42" before it is passed to GetLinkWithAccount.
            return GetLinkWithAccount($"deal/{parser.DealId}", parser);
        }

        public override string GetFirstActionTitle()
        {
            return MobileNotificationStrings.OpenDealInfo;
        }

        public override string GetSecondActionLink(IPushParser parser)
        {
            return GetLinkWithAccount($"orders/create-market-order/{parser.SymbolName}", parser);
        }

        public override string GetSecondActionTitle()
        {
            return MobileNotificationStrings.PlaceNewOrder;
        }

        #endregion

        /// <summary>
        /// Each concrete creator returns a localized string, and it is read every time a title is
        /// built.
        /// </summary>
        protected abstract string ProtectionTypeName { get; }
    }
}
