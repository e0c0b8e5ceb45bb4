/*
 * Formats STOP_OUT_LEVEL pushes. The title carries the account type and login, and the body the
 * trade side and symbol. The first action goes to the account's deposit route and the second to
 * its positions, the reverse of the margin-call action order.
 */
using Core.Container;
using Mobile.LocalizedStrings.Notifications;

namespace Mobile.Infrastructure.Pushes.Messages.Notifications.Formers
{
	[Export(InstanceKind.Singleton, typeof(IPushCreator))]
    public class StopOutPushCreator : PushCreatorBase
    {
        #region Overrides of PushCreatorBase

        public override string TypeValue => "STOP_OUT_LEVEL";

        public override string GetMessageTitle(IPushParser parser)
        {
            return string.Format(MobileNotificationStrings.StopOutCloudNotification_Title, parser.AccountType, parser.AccountLogin);
        }

        public override string GetMessageBody(IPushParser parser)
        {
            // Only the side and symbol are passed; unlike the protection and pending-order pushes,
            // no volume or price is shown.
            return string.Format(MobileNotificationStrings.StopOutCloudNotification_Body, parser.TradeSide, parser.SymbolName);
        }

        public override string GetFirstActionLink(IPushParser parser)
        {
            return GetLinkWithAccount("deposit", parser);
        }

        public override string GetFirstActionTitle()
        {
            return MobileNotificationStrings.TopUpYourAccount;
        }

        public override string GetSecondActionLink(IPushParser parser)
        {
            return GetLinkWithAccount("positions", parser);
        }

        public override string GetSecondActionTitle()
        {
            return MobileNotificationStrings.ManagePositions;
        }

        #endregion
    }
}
