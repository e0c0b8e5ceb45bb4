/*
 * Contract for the quick-trade form of the main symbol-overview card: a trade header, a
 * quick-trade view model, and Activate and Deactivate calls for its owner.
 */
using Mobile.ViewModels.Symbols.Info;
using Mobile.ViewModels.Symbols.Trade;
using Mobile.ViewModels.Symbols.Trade.QuickTrade;

namespace Mobile.ViewModels.Apps.TradeApp.SymbolOverview.MainTab.Cards.Main;

public interface ISymbolOverviewQuickTradeMainCardViewModel : ISymbolOverviewCardViewModel
{
    ISymbolTradeHeaderViewModel SymbolTradeHeaderViewModel { get; }
    ISymbolQuickTradeViewModel TradeViewModel { get; }
        
    void Activate();
    void Deactivate();
}
