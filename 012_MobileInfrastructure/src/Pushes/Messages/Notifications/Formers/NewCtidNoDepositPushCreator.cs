/*
 * Formats NEW_CTID_NO_DEPOSIT pushes. The title is fixed, the body includes the account login, and
 * one action, titled DepositAsVerb, leads to the account's deposit route.
 */
using Core.Container;
using Mobile.LocalizedStrings.Notifications;

namespace Mobile.Infrastructure.Pushes.Messages.Notifications.Formers
{
	[Export(InstanceKind.Singleton, typeof(IPushCreator))]
    public class NewCtidNoDepositPushCreator : PushCreatorBase
    {
        #region Overrides of PushCreatorBase

		public override string TypeValue => "NEW_CTID_NO_DEPOSIT";

		/// <summary>
		/// Passed to Push as its last constructor argument. This is the only ShowForSelectedAccount
		/// override among these creators.
		/// </summary>
		public override bool ShowForSelectedAccount => true;

		public override string GetMessageTitle(IPushParser parser)
        {
            return MobileNotificationStrings.AddFunds;
        }

        public override string GetMessageBody(IPushParser parser)
        {
            return string.Format(MobileNotificationStrings.LiveAccountAlmostReadyAddFunds, parser.AccountLogin);
        }

        public override string GetFirstActionLink(IPushParser parser)
        {
            // Builds the link from the "deposit" route through GetLinkWithAccount, together with
            // the parser.
            return GetLinkWithAccount("deposit", parser);
        }

        public override string GetFirstActionTitle()
        {
            return MobileNotificationStrings.DepositAsVerb;
        }

        public override string GetSecondActionTitle()
        {
            return null;
        }

        #endregion
    }
}
