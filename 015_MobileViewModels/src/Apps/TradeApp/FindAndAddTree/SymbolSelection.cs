namespace Mobile.ViewModels.Apps.TradeApp.FindAndAddTree;

/// <summary>
/// Whether a symbol row of the find-and-add tree can be selected.
/// </summary>
public enum SymbolSelection
{
	Enabled,
	Disabled
}
