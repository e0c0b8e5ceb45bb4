/*
 * Row view model for one symbol in the find-and-add tree. What its select command does depends on
 * the selection mode. With selection enabled, it starts a symbol overview measurement, asks the
 * parent tree to apply and close, and navigates to the symbol overview page for this symbol.
 * Otherwise it toggles whether the symbol is included. Each row creates its includable-symbol view
 * model from the symbol and asset class names, and disposes it with itself.
 */
using Core.Binding.Core;
using Mobile.Domain.Symbols;
using Mobile.ViewModels.Apps.TradeApp.SymbolOverview;
using Mobile.ViewModels.Apps.TradeApp.Watchlist;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Apps.TradeApp.FindAndAddTree;

public sealed class LightSymbolViewModel : ViewModel , ILightSymbolViewModel
{
    private readonly INavigationService _navigationService;
    private readonly IFindAndAddSymbolTreeViewModel _parentViewModel;
    private readonly ISymbolOverviewMeasure _symbolOverviewMeasure;
    private readonly SymbolSelection _symbolSelection;

    public LightSymbolViewModel(ILightSymbol symbol, SymbolSelection symbolSelection, IFindAndAddSymbolTreeViewModel parentViewModel, IIncludableSymbolViewModelFactory includableSymbolViewModelFactory, INavigationService navigationService, ISymbolOverviewMeasure symbolOverviewMeasure)
    {
        _symbolSelection = symbolSelection;
        _navigationService = navigationService;
        _parentViewModel = parentViewModel;
        _symbolOverviewMeasure = symbolOverviewMeasure;

        Symbol = symbol;
        Name = symbol.Name;
        Description = Symbol.Description;
        SelectCommand = new MobileRelayCommand(Select);
        // Reads symbol.AssetClass.Name, so the symbol must have a non-null asset class.
        IncludableSymbolViewModel = includableSymbolViewModelFactory.Create(Name, symbol.AssetClass.Name);
    }

    public string Name { get; }
    public string Description { get; }
    public ILightSymbol Symbol { get; }
    public IMobileCommand SelectCommand { get; }
    public IIncludableSymbolViewModel IncludableSymbolViewModel { get; }

    private void Select()
    {
        // Any mode other than Enabled makes a tap toggle inclusion, with no navigation.
        if (_symbolSelection != SymbolSelection.Enabled)
        {
            IncludableSymbolViewModel.ToggleIsIncludedCommand.Execute();
            return;
        }

        // The returned task is discarded and not awaited, so navigation does not wait for it.
        _ = _symbolOverviewMeasure.StartInMainThread(Name);
        // The parent tree is applied and closed before the overview page is pushed.
        _parentViewModel.ApplyAndClose();

        var parameters = new SymbolOverviewViewModelParameters { SymbolName = Name };
        // The overview page receives only the symbol name.
        _navigationService.Push(typeof(SymbolOverviewViewModel), parameters);
    }

    public override void Dispose()
    {
        // Disposes what the row created itself: the includable view model and the command.
        IncludableSymbolViewModel.Dispose();
        SelectCommand.Dispose();

        base.Dispose();
    }
}
