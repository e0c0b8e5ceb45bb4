using System.Threading.Tasks;
using Core.Tools.Cancellation;
using Mobile.ViewModels.Apps.FundsManagementApp;

namespace Mobile.ViewModels.Services.Navigation;

public sealed partial class FundsManagementActionCalculator
{
    /// <summary>
    /// In the browser mode every action becomes a page the system browser can open: the broker
    /// OAuth pages stay as they are, and everything else (the embedded screen, a referral link, the
    /// fallback) becomes the account server (CId) page of the same account kind and direction.
    /// </summary>
    public async Task<FundsManagementAction> Calculate(object? parameters, FundsManagementActionMode mode)
    {
        var action = await GetAvailableFundsManagementAction(parameters, PublicCancellationToken.None);
        if (mode != FundsManagementActionMode.OpenFundsManagementInBrowser)
        {
            return action;
        }

        switch (action)
        {
            case FundsManagementAction.OpenDemoDepositCId:
            case FundsManagementAction.OpenDemoWithdrawalCId:
            case FundsManagementAction.OpenLiveDepositCId:
            case FundsManagementAction.OpenLiveWithdrawalCId:
            case FundsManagementAction.OpenDemoDepositBrokerOAuth:
            case FundsManagementAction.OpenDemoWithdrawalBrokerOAuth:
            case FundsManagementAction.OpenLiveDepositBrokerOAuth:
            case FundsManagementAction.OpenLiveWithdrawalBrokerOAuth:
                return action;
        }

        var isWithdrawal = parameters is FundsManagementViewModelParameters { DesiredTabKind: FundsManagementTabKind.Withdrawal };
        var isLive = _currentTraderAccountProvider.CurrentTraderAccount?.IsLive == true;

        return (isLive, isWithdrawal) switch
        {
            (true, true) => FundsManagementAction.OpenLiveWithdrawalCId,
            (true, false) => FundsManagementAction.OpenLiveDepositCId,
            (false, true) => FundsManagementAction.OpenDemoWithdrawalCId,
            (false, false) => FundsManagementAction.OpenDemoDepositCId
        };
    }
}
