/*
 * Formats NEW_INVITED_TRADER pushes: a fixed title, a body with the invited trader's nickname, no
 * action titles, and a fixed default link.
 */
using Core.Container;
using Mobile.LocalizedStrings.Notifications;

namespace Mobile.Infrastructure.Pushes.Messages.Notifications.Formers
{
	[Export(InstanceKind.Singleton, typeof(IPushCreator))]
    public class NewInvitedTraderPushCreator : PushCreatorBase
    {
        #region Overrides of PushCreatorBase

        public override string TypeValue => "NEW_INVITED_TRADER";

        public override string GetMessageTitle(IPushParser parser)
        {
            return MobileNotificationStrings.NewInvitedTraderPushTitle;
        }

        public override string GetMessageBody(IPushParser parser)
        {
            return string.Format(MobileNotificationStrings.NewInvitedTraderPushBody, parser.InvitedNickname);
        }

        public override string GetFirstActionTitle()
        {
            return null;
        }

        public override string GetSecondActionTitle()
        {
            return null;
        }

        public override string GetDefaultLink(IPushParser parser)
        {
            // The route is returned as is, without going through GetLinkWithAccount the way the
            // account-bound links of other creators do.
            return "invite/invited_traders";
        }

        #endregion
    }
}
