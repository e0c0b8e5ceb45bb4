/*
 * Formats ACCOUNT_SHARED_REVOKED_BY_MANAGER_TO_OWNER pushes with the fixed AccessRejected title
 * and a body naming the account manager's nickname and the account login. No action titles are
 * set.
 */
using Core.Container;
using Mobile.LocalizedStrings.Notifications;

namespace Mobile.Infrastructure.Pushes.Messages.Notifications.Formers
{
	[Export(InstanceKind.Singleton, typeof(IPushCreator))]
    public class SharedAccountAccessRejectedPushCreator : PushCreatorBase
    {
        #region Overrides of PushCreatorBase

        public override string TypeValue => "ACCOUNT_SHARED_REVOKED_BY_MANAGER_TO_OWNER";

        public override string GetMessageTitle(IPushParser parser)
        {
            return MobileNotificationStrings.AccessRejected;
        }

        public override string GetMessageBody(IPushParser parser)
        {
            // The arguments are the account manager's nickname, then the account login.
            return string.Format(MobileNotificationStrings.SharedAccess_User_0_RejectedAccessToYourAccount_1, parser.AccountManagerNickname, parser.AccountLogin);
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
