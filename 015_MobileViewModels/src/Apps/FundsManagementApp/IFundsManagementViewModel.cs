using Mobile.ViewModels.Base.Tabs;

namespace Mobile.ViewModels.Apps.FundsManagementApp;

/// <summary>
/// The funds management app: deposit and withdrawal as tabs.
/// </summary>
public interface IFundsManagementViewModel : IAppViewModel, ITabbedPageViewModel
{
}
