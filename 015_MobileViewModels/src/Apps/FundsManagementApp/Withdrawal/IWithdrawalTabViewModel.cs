using Mobile.ViewModels.Base.Tabs;

namespace Mobile.ViewModels.Apps.FundsManagementApp.Withdrawal;

/// <summary>
/// The withdrawal tab of the funds management app.
/// </summary>
public interface IWithdrawalTabViewModel : ITabViewModel
{
}
