/*
 * Formats DEPOSIT_WITHDRAW pushes. The title names the operation type, account type and login, and
 * the body uses a deposit or withdrawal template. The first action opens the account's
 * transactions; the second is titled LaunchApplication.
 */
using Core.Container;
using Mobile.LocalizedStrings.Notifications;

namespace Mobile.Infrastructure.Pushes.Messages.Notifications.Formers
{
	[Export(InstanceKind.Singleton, typeof(IPushCreator))]
    public class DepositWithdrawalPushCreator : PushCreatorBase
    {
        #region Overrides of PushCreatorBase

        public override string TypeValue => "DEPOSIT_WITHDRAW";

        public override string GetMessageTitle(IPushParser parser)
        {
            return string.Format(MobileNotificationStrings.DepositWithdrawalCloudNotification_Title, 
                parser.DepositWithdrawalType, parser.AccountType, 
                parser.AccountLogin);
        }

        public override string GetMessageBody(IPushParser parser)
        {
            // Both templates take the asset name, then the amount. The withdrawal template is
            // chosen whenever IsDepositType is false.
            return !parser.IsDepositType
                ? string.Format(MobileNotificationStrings.DepositWithdrawalCloudNotification_WithdrawalBody, parser.DepositAssetName, parser.Amount)
                : string.Format(MobileNotificationStrings.DepositWithdrawalCloudNotification_DepositBody, parser.DepositAssetName, parser.Amount);
        }

        public override string GetFirstActionLink(IPushParser parser)
        {
            // Builds the link from the "transactions" route through GetLinkWithAccount, together
            // with the parser.
            return GetLinkWithAccount("transactions", parser);
        }

        public override string GetFirstActionTitle()
        {
            return MobileNotificationStrings.SeeTransactions;
        }

        public override string GetSecondActionTitle()
        {
            return MobileNotificationStrings.LaunchApplication;
        }

        public override string GetSecondActionLink(IPushParser parser)
        {
            // The LaunchApplication action gets an empty string as its link, not null.
            return string.Empty;
        }

        #endregion
    }
}
