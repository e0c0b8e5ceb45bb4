/*
 * Contract for the regular-trade form of the main symbol-overview card: a trade header, a
 * regular-trade view model, and Activate and Deactivate calls for its owner.
 */
using Mobile.ViewModels.Symbols.Info;
using Mobile.ViewModels.Symbols.Trade;
using Mobile.ViewModels.Symbols.Trade.RegularTrade;

namespace Mobile.ViewModels.Apps.TradeApp.SymbolOverview.MainTab.Cards.Main;

public interface ISymbolOverviewRegularTradeMainCardViewModel : ISymbolOverviewCardViewModel
{
    ISymbolTradeHeaderViewModel SymbolTradeHeaderViewModel { get; }
    ISymbolRegularTradeViewModel TradeViewModel { get; }
        
    void Activate();
    void Deactivate();
}
