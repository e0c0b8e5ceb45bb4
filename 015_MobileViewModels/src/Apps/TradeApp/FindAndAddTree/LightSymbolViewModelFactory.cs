/*
 * Builds symbol row view models for the find-and-add tree. Each call combines the symbol,
 * selection mode and parent tree it receives with the includable-symbol factory, navigation
 * service and overview measure that the factory holds. Every row made by one factory instance
 * shares those three services.
 */
using Core.Container;
using Mobile.Domain.Symbols;
using Mobile.ViewModels.Apps.TradeApp.Watchlist;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Apps.TradeApp.FindAndAddTree;

[Export(typeof(ILightSymbolViewModelFactory))]
public class LightSymbolViewModelFactory : ILightSymbolViewModelFactory
{
    private readonly IIncludableSymbolViewModelFactory _includableSymbolViewModelFactory;
    private readonly INavigationService _navigationService;
    private readonly ISymbolOverviewMeasure _symbolOverviewMeasure;

    public LightSymbolViewModelFactory(IIncludableSymbolViewModelFactory includableSymbolViewModelFactory, INavigationService navigationService, ISymbolOverviewMeasure symbolOverviewMeasure)
    {
        _includableSymbolViewModelFactory = includableSymbolViewModelFactory;
        _navigationService = navigationService;
        _symbolOverviewMeasure = symbolOverviewMeasure;
    }

    public ILightSymbolViewModel Create(ILightSymbol symbol, SymbolSelection symbolSelection, IFindAndAddSymbolTreeViewModel parentViewModel)
    {
        // The parent is passed through so the row can call ApplyAndClose on it when selected in
        // Enabled mode.
        return new LightSymbolViewModel(symbol, symbolSelection, parentViewModel, _includableSymbolViewModelFactory, _navigationService, _symbolOverviewMeasure);
    }
}
