/*
 * Main positions tab view; all behaviour comes from the generic base.
 */
using Mobile.ViewModels.Apps.TradeApp.Positions;

namespace Mobile.Droid.miriNex.Views.Apps.TradeApp.Positions
{
	public class MainPositionsTabView : PositionsTabViewBase<MainPositionsTabViewModel>
	{
	}
}
