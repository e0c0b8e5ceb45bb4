using Mobile.ViewModels.Base;

namespace Mobile.ViewModels.Apps.TradeApp.FindSymbol;

/// <summary>
/// The page that finds a symbol in the asset class and category tree (the balance line hides on it).
/// </summary>
public interface IFindSymbolTreeViewModel : IPageViewModel
{
}
