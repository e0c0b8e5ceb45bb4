using Mobile.ViewModels.Base.Tabs;

namespace Mobile.ViewModels.Apps.FundsManagementApp;

/// <summary>
/// Opens the funds management app on DesiredTabKind.
/// </summary>
public class FundsManagementViewModelParameters : TabbedViewModelInitParameters<FundsManagementTabKind>
{
    /// <summary>
    /// Asks for the app to open expanded even over a full-screen chart.
    /// </summary>
    public bool NeedsToBeExpandedOnFullscreenChart { get; set; }
}
