using Mobile.ViewModels.Apps.TradeApp.Positions.Modify;

namespace Mobile.Droid.miriNex.Views.Apps.TradeApp.Positions.Modify;

/// <summary>
/// Modify screen of an open position. All tab behaviour comes from the base class; this class only
/// fixes the view model type.
/// </summary>
public class ModifyPositionTabbedView : BaseFullScreenTabbedFragment<ModifyPositionTabbedViewModel>
{
}
