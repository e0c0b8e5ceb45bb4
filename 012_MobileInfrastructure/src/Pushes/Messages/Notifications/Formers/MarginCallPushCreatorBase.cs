/*
 * Shared formatting for the margin-call threshold pushes. Subclasses supply only TypeValue, and
 * this class fills in the title, body and two actions. The first action manages positions and the
 * second adds funds, both built through GetLinkWithAccount.
 */
using Mobile.LocalizedStrings.Notifications;

namespace Mobile.Infrastructure.Pushes.Messages.Notifications.Formers
{
	public abstract class MarginCallPushCreatorBase : PushCreatorBase
    {
        #region Overrides of PushCreatorBase

        public override string GetMessageTitle(IPushParser parser)
        {
            // The title takes the account type, then the login.
            return string.Format(MobileNotificationStrings.MarginCallCloudNotification_Title, parser.AccountType, parser.AccountLogin);
        }

        public override string GetMessageBody(IPushParser parser)
        {
			// The body takes, in order, the call name, the margin level threshold and the time the
			// threshold was reached, all passed through from the parser.
			return string.Format(MobileNotificationStrings.MarginCallCloudNotification_Body, parser.CallName, parser.MarginLevelThreshold, parser.ReachedTime);
        }

        public override string GetFirstActionLink(IPushParser parser)
        {
            return GetLinkWithAccount("positions", parser);
        }

        public override string GetFirstActionTitle()
        {
            return MobileNotificationStrings.ManagePositions;
        }

        public override string GetSecondActionLink(IPushParser parser)
        {
            return GetLinkWithAccount("deposit", parser);
        }

        public override string GetSecondActionTitle()
        {
            return MobileNotificationStrings.AddFunds;
        }

        #endregion
    }
}
