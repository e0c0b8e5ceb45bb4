/*
 * Formats NONWITHDRAWABLE_BONUS_DEPOSIT_WITHDRAW pushes about credit changes. IsDepositType picks
 * reduced or extended wording for both the title and the body. The first action opens the
 * account's transactions; the second is titled LaunchApplication.
 */
using Core.Container;
using Mobile.LocalizedStrings.Notifications;

namespace Mobile.Infrastructure.Pushes.Messages.Notifications.Formers
{
	[Export(InstanceKind.Singleton, typeof(IPushCreator))]
    public class NonwithdrawableBonusDepositWithdrawPushCreator : PushCreatorBase
    {
        #region Overrides of PushCreatorBase

        public override string TypeValue => "NONWITHDRAWABLE_BONUS_DEPOSIT_WITHDRAW";

        public override string GetMessageTitle(IPushParser parser)
        {
            // A false IsDepositType gives the reduced-credit title and a true one the extended
            // title. GetMessageBody branches on the same flag, so the title and body always agree.
            return !parser.IsDepositType ? MobileNotificationStrings.CreditReducedNotificationTitle : MobileNotificationStrings.CreditExtendedNotificationTitle;
        }

        public override string GetMessageBody(IPushParser parser)
        {
            // Both templates take the broker short title, the non-withdrawable bonus amount and
            // the asset name, in that order.
            return !parser.IsDepositType
                ? string.Format(MobileNotificationStrings.BrokerReducedYourCreditNotificationBody, parser.ShortBrokerTitle, parser.NonWithdrawableBonusAmount, parser.DepositAssetName)
                : string.Format(MobileNotificationStrings.BrokerExtendedYouACreditNotificationBody, parser.ShortBrokerTitle, parser.NonWithdrawableBonusAmount, parser.DepositAssetName);
        }

        public override string GetFirstActionTitle()
        {
            return MobileNotificationStrings.SeeTransactions;
        }

        public override string GetFirstActionLink(IPushParser parser)
        {
            return GetLinkWithAccount("transactions", parser);
        }

        public override string GetSecondActionTitle()
        {
            return MobileNotificationStrings.LaunchApplication;
        }

        public override string GetSecondActionLink(IPushParser parser)
        {
            // The LaunchApplication action gets an empty link, as in DepositWithdrawalPushCreator.
            return string.Empty;
        }

        #endregion
    }
}
