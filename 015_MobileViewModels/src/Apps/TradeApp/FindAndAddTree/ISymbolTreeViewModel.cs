using System.Collections.Generic;
using Mobile.ViewModels.Base;

namespace Mobile.ViewModels.Apps.TradeApp.FindAndAddTree;

/// <summary>
/// A page that shows the symbol tree (see SymbolTreeViewModelBase): the asset classes with their
/// symbols and categories, narrowed by the search text.
/// </summary>
public interface ISymbolTreeViewModel : IPageViewModel
{
	IReadOnlyList<IAssetClassViewModel> AssetClasses { get; }

	string SearchText { get; set; }
}
