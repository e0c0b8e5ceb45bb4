using Mobile.ViewModels.Base;

namespace Mobile.ViewModels.Apps.TradeApp.FindAndAddTree;

/// <summary>
/// The page that finds symbols by asset class and category and adds them to a watchlist.
/// </summary>
public interface IFindAndAddSymbolTreeViewModel : IPageViewModel
{
	/// <summary>
	/// Applies the symbols chosen in the tree to the watchlist and closes the page.
	/// </summary>
	void ApplyAndClose();
}
