using Mobile.ViewModels.Base.Tabs;

namespace Mobile.ViewModels.Apps.FundsManagementApp.Deposit;

/// <summary>
/// The deposit tab of the funds management app.
/// </summary>
public interface IDepositTabViewModel : ITabViewModel
{
}
