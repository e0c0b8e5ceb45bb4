using Mobile.ViewModels.Apps.TradeApp.TradeTabs;

namespace Mobile.Droid.miriNex.Views.Apps.TradeApp.TradeTabs
{
	/// <summary>
	/// All tab behaviour comes from the base class; this class only fixes the view model type.
	/// </summary>
	public class TradeAppView : BaseFullScreenTabbedFragment<TradeAppViewModel>
	{
	}
}
