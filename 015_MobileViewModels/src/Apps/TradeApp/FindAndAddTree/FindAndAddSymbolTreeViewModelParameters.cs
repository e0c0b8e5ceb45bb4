namespace Mobile.ViewModels.Apps.TradeApp.FindAndAddTree;

/// <summary>
/// How the find-and-add tree opens: whether tapping a symbol opens its overview (Enabled) or only
/// adds or removes it (Disabled), and whether closing the tree shows the trade app.
/// </summary>
public class FindAndAddSymbolTreeViewModelParameters
{
	public SymbolSelection SymbolSelection { get; set; } = SymbolSelection.Enabled;

	public bool ShowTradeAppAfterClose { get; set; }
}
