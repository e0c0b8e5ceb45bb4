/*
 * Passes a broker-defined CUSTOM_BROKER_PUSH through as received: the title and body come straight
 * from the parser, and no action titles are set.
 */
using Core.Container;

namespace Mobile.Infrastructure.Pushes.Messages.Notifications.Formers
{
	[Export(InstanceKind.Singleton, typeof(IPushCreator))]
    public class CustomBrokerPushCreator : PushCreatorBase
    {
        #region Overrides of PushCreatorBase

        public override string TypeValue => "CUSTOM_BROKER_PUSH";

        public override string GetMessageTitle(IPushParser parser)
        {
            return parser.MessageTitle;
        }

        public override string GetMessageBody(IPushParser parser)
        {
            return parser.MessageBody;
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
            // When the message carries no deep link, the default link falls back to the bare
            // "watchlists" route.
            return parser.DeepLinkAction ?? "watchlists";
        }

        #endregion
    }
}
