/*
 * Builds the row view model for one symbol, given the selection state it takes part in and the
 * tree view model that owns the row.
 */
using Core.Container;
using Mobile.Domain.Symbols;
using Mobile.ViewModels.Apps.TradeApp.Watchlist;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Apps.TradeApp.FindAndAddTree;

public interface ILightSymbolViewModelFactory
{
    ILightSymbolViewModel Create(ILightSymbol symbol, SymbolSelection symbolSelection, IFindAndAddSymbolTreeViewModel parentViewModel);
}
