namespace Mobile.ViewModels.Services.Navigation;

/// <summary>
/// How deposits and withdrawals are offered for the current account: through the account
/// server (CId), the broker's OAuth page, an external browser, the embedded screen, or not at all.
/// </summary>
public enum FundsManagementAction
{
    None,
    Fallback,
    OpenEmbeddedFundsManagement,
    OpenDemoDepositCId,
    OpenDemoWithdrawalCId,
    OpenLiveDepositCId,
    OpenLiveWithdrawalCId,
    OpenDemoDepositBrokerOAuth,
    OpenDemoWithdrawalBrokerOAuth,
    OpenLiveDepositBrokerOAuth,
    OpenLiveWithdrawalBrokerOAuth,
    OpenDemoDepositInExternalBrowser,
    OpenDemoWithdrawalInExternalBrowser,
    OpenLiveDepositInExternalBrowser,
    OpenLiveWithdrawalInExternalBrowser
}
