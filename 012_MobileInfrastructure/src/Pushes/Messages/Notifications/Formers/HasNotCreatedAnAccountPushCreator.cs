/*
 * Formats NEW_CTID_NO_ACCOUNT pushes entirely from fixed localized strings. The parser is never
 * read, and only the first action has a title, OpenAccountButton.
 */
using Core.Container;
using Mobile.LocalizedStrings.Notifications;

namespace Mobile.Infrastructure.Pushes.Messages.Notifications.Formers
{
	[Export(InstanceKind.Singleton, typeof(IPushCreator))]
    public class HasNotCreatedAnAccountPushCreator : PushCreatorBase
    {
        #region Overrides of PushCreatorBase

        public override string TypeValue => "NEW_CTID_NO_ACCOUNT";

        public override string GetMessageTitle(IPushParser parser)
        {
            return MobileNotificationStrings.StartTradingTodayPushTitle;
        }

        public override string GetMessageBody(IPushParser parser)
        {
            return MobileNotificationStrings.StartTradingTodayPushText;
        }

        public override string GetFirstActionTitle()
        {
            return MobileNotificationStrings.OpenAccountButton;
        }

        public override string GetSecondActionTitle()
        {
            return null;
        }

        #endregion
    }
}
