/*
 * Formats ACCOUNT_SHARED_ACCOUNT_DELETED_TO_MANAGER pushes with the same AccessRevoked title as
 * SharedAccountAccessRevokedPushCreator. The body names only the account login, and no action
 * titles are set.
 */
using Core.Container;
using Mobile.LocalizedStrings.Notifications;

namespace Mobile.Infrastructure.Pushes.Messages.Notifications.Formers
{
	[Export(InstanceKind.Singleton, typeof(IPushCreator))]
    public class SharedAccountDeletedByBrokerPushCreator : PushCreatorBase
    {
        #region Overrides of PushCreatorBase

        public override string TypeValue => "ACCOUNT_SHARED_ACCOUNT_DELETED_TO_MANAGER";

        public override string GetMessageTitle(IPushParser parser)
        {
            return MobileNotificationStrings.AccessRevoked;
        }

        public override string GetMessageBody(IPushParser parser)
        {
            // Only the login is passed, since this template takes no nickname.
            return string.Format(MobileNotificationStrings.SharedAccess_Broker_RevokedYourAccessToAccount_0, parser.AccountLogin);
        }

        public override string GetFirstActionTitle()
        {
            return null;
        }

        public override string GetSecondActionTitle()
        {
            return null;
        }

        #endregion
    }
}
