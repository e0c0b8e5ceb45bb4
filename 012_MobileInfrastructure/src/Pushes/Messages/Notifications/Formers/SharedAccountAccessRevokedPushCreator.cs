/*
 * Formats ACCOUNT_SHARED_REVOKED_BY_OWNER_TO_MANAGER pushes with the fixed AccessRevoked title and
 * a body naming the account owner's nickname and the account login. No action titles are set.
 */
using Core.Container;
using Mobile.LocalizedStrings.Notifications;

namespace Mobile.Infrastructure.Pushes.Messages.Notifications.Formers
{
	[Export(InstanceKind.Singleton, typeof(IPushCreator))]
    public class SharedAccountAccessRevokedPushCreator : PushCreatorBase
    {
        #region Overrides of PushCreatorBase

        public override string TypeValue => "ACCOUNT_SHARED_REVOKED_BY_OWNER_TO_MANAGER";

        public override string GetMessageTitle(IPushParser parser)
        {
            return MobileNotificationStrings.AccessRevoked;
        }

        public override string GetMessageBody(IPushParser parser)
        {
            // The arguments are the account owner's nickname, then the account login; the
            // manager's nickname is not used.
            return string.Format(MobileNotificationStrings.SharedAccess_Owner_0_RevokedYourAccessToAccount_1, parser.AccountOwnerNickname, parser.AccountLogin);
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
