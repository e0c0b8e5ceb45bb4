namespace Mobile.ViewModels.Apps.FundsManagementApp;

/// <summary>
/// Which tabs the funds management app shows: deposits, withdrawal, or both (deposits first).
/// </summary>
public enum FundsManagementTabsSet
{
    Deposits,
    Withdrawal,
    Both
}
