using Mobile.ViewModels.Base.Tabs;

namespace Mobile.ViewModels.Apps.TradeApp.Positions.Modify.Tabs;

/// <summary>
/// A tab of the modify-position screen.
/// </summary>
public interface IModifyPositionTabViewModel : ITabViewModel
{
}
