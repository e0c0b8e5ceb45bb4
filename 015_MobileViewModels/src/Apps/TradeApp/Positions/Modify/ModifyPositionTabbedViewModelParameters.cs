using Mobile.ViewModels.Apps.TradeApp.Positions.Modify.Tabs;
using Mobile.ViewModels.Base.Tabs;

namespace Mobile.ViewModels.Apps.TradeApp.Positions.Modify;

/// <summary>
/// Navigation parameters of the modify-position screen: the position, its symbol name (shown as
/// the title until the position is found), the tab to open, and whether the screen was opened from
/// the full-screen chart.
/// </summary>
public sealed class ModifyPositionTabbedViewModelParameters : TabbedViewModelInitParameters<ModifyPositionTabs>
{
    public long PositionId { get; set; }

    public string? SymbolName { get; set; }

    public bool IsOpenedFromFullScreenChart { get; set; }
}
