/*
 * Creates the leverage card view model bound to the given symbol context.
 */
using Mobile.Domain.Context;

namespace Mobile.ViewModels.Apps.TradeApp.SymbolOverview.MainTab.Cards;

public interface ISymbolOverviewLeverageCardViewModelFactory
{
    ISymbolOverviewLeverageCardViewModel Create(ISymbolContext symbolContext);
}
