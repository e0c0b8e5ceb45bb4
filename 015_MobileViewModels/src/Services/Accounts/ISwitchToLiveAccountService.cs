/*
 * Tries to switch to live; the result says whether it failed, switched account, or opened account
 * creation.
 */
namespace Mobile.ViewModels.Services.Accounts;

public enum SwitchToLiveResult
{
    Failed,
    SwitchedTradingAccountAccount,
    OpenedCreateLiveAccountWindow
}

public interface ISwitchToLiveAccountService
{
    SwitchToLiveResult TryToSwitchToLive();
}
