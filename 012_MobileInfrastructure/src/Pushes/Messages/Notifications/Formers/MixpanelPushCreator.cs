/*
 * Formats MIXPANEL pushes from fields the parser reads out of the message. Empty strings are
 * substituted when the title or relative link was not received. The first action opens that link,
 * and the second action's title and link are both null.
 */
using Core.Container;
using Mobile.LocalizedStrings.Notifications;

namespace Mobile.Infrastructure.Pushes.Messages.Notifications.Formers
{
	[Export(InstanceKind.Singleton, typeof(IPushCreator))]
    public sealed class MixpanelPushCreator : PushCreatorBase
    {
        /// <summary>
        /// Exposed as a public constant. TypeValue returns the same value, so PushTranslator
        /// matches this creator on "NOTIFICATION_MIXPANEL".
        /// </summary>
        public const string NotificationType = "MIXPANEL";

        public override string TypeValue => NotificationType;

        #region Overrides of PushCreatorBase

        public override string GetMessageTitle(IPushParser parser)
        {
            // Returns an empty string, not null, when no title was received, so the parser's title
            // is read only when present.
            return !parser.IsMixpanelTitleReceived ? string.Empty : parser.MixpanelTitle;
        }

        public override string GetMessageBody(IPushParser parser)
        {
            return parser.MixpanelMessage;
        }

        public override string GetFirstActionLink(IPushParser parser)
        {
            // The link is likewise empty when none was received. The link is used as is, without
            // GetLinkWithAccount.
            return !parser.IsMixpanelRelativeLinkReceived ? string.Empty : parser.MixpanelRelativeLink;
        }

        public override string GetFirstActionTitle()
        {
            return MobileNotificationStrings.OpenUrl;
        }

        public override string GetSecondActionTitle()
        {
            return null;
        }

        public override string GetSecondActionLink(IPushParser parser)
        {
            return null;
        }

        #endregion
    }
}
