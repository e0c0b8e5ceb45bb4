namespace Mobile.ViewModels.Apps.FundsManagementApp;

/// <summary>
/// The tabs of the funds management app. Deposits, the first, is the default.
/// </summary>
public enum FundsManagementTabKind
{
    Deposits,
    Withdrawal,
    Balance,
    /// <summary>
    /// Deep links name the deposit tab in the singular.
    /// </summary>
    Deposit = Deposits
}
