/*
 * Formats pushes of type CTID_ACCOUNT_LINKED_BY_BROKER: a fixed localized title, a body naming the
 * account currency and login, and no action titles.
 */
using Core.Container;
using Mobile.LocalizedStrings.Notifications;

namespace Mobile.Infrastructure.Pushes.Messages.Notifications.Formers
{
	[Export(InstanceKind.Singleton, typeof(IPushCreator))]
    public class AccountLinkedByBrokerPushCreator : PushCreatorBase
    {
        #region Overrides of PushCreatorBase

        public override string TypeValue => "CTID_ACCOUNT_LINKED_BY_BROKER";

        public override string GetMessageTitle(IPushParser parser)
        {
            return MobileNotificationStrings.AccountOpenedTitle;
        }

        public override string GetMessageBody(IPushParser parser)
        {
            // The live and demo templates take the same arguments in the same order, currency
            // first and login second. Only the template changes with parser.IsLive.
            return parser.IsLive ?
                string.Format(MobileNotificationStrings.AccountOpenedTextLiveCurrencyNumber, parser.AccountCurrency, parser.AccountLogin) :
                string.Format(MobileNotificationStrings.AccountOpenedTextDemoCurrencyNumber, parser.AccountCurrency, parser.AccountLogin);
        }
        
        public override string GetFirstActionTitle()
        {
            // Both action titles are left null; no action links are overridden in this class.
            return null;
        }

        public override string GetSecondActionTitle()
        {
            return null;
        }

        #endregion
    }
}
