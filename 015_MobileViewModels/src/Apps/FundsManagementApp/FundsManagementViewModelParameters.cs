using Mobile.ViewModels.Base.Tabs;

namespace Mobile.ViewModels.Apps.FundsManagementApp;

/// <summary>
/// Opens the funds management app on DesiredTabKind.
/// </summary>
public class FundsManagementViewModelParameters : TabbedViewModelInitParameters<FundsManagementTabKind>
{
}
