using System;
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Threading.Dispatcher;
using Mobile.Domain.Repositories;
using Mobile.Domain.Symbols;
using Mobile.ViewModels.Apps.TradeApp.TradeTabs;
using Mobile.ViewModels.Apps.TradeApp.Watchlist.FindSymbols;
using Mobile.ViewModels.Services.Analytic;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Apps.TradeApp.FindAndAddTree;

/// <summary>
/// The page that lists the enabled symbols as a tree (see SymbolTreeViewModelBase). Each symbol row
/// adds the symbol to or removes it from the current watchlist at once, so closing the page has
/// nothing left to save.
/// </summary>
[Export(InstanceKind.Transient, typeof(FindAndAddSymbolTreeViewModel), typeof(IFindAndAddSymbolTreeViewModel))]
public class FindAndAddSymbolTreeViewModel : SymbolTreeViewModelBase<FindAndAddSymbolTreeViewModelParameters>,
	IFindAndAddSymbolTreeViewModel
{
	private readonly ILightSymbolViewModelFactory _lightSymbolViewModelFactory;
	private readonly INavigationService _navigationService;

	public FindAndAddSymbolTreeViewModel(
		ILazyLightSymbolRepository lightSymbolRepository,
		ILightSymbolsFilter filter,
		ILightSymbolViewModelFactory lightSymbolViewModelFactory,
		ISymbolGroupsViewModelsFactory symbolGroupsViewModelsFactory,
		INavigationService navigationService,
		IMainThreadDispatcher mainThreadDispatcher,
		IPrivateCancellationTokenFactory privateCancellationTokenFactory,
		IValidationAdapterFactory validationAdapterFactory)
		: base(lightSymbolRepository, filter, symbolGroupsViewModelsFactory, mainThreadDispatcher, privateCancellationTokenFactory, validationAdapterFactory)
	{
		_lightSymbolViewModelFactory = lightSymbolViewModelFactory;
		_navigationService = navigationService;
	}

	public override string AnalyticScreenId => AnalyticScreen.FindAndAddSymbols;

	public void ApplyAndClose()
	{
		// The rows have already changed the watchlist, so only the page is left to close.
		if (Parameters.ShowTradeAppAfterClose)
		{
			_navigationService.SetBackStack(typeof(TradeAppViewModel), new TradeAppViewModelParameters());
			return;
		}

		_navigationService.TryDisposeAndClose(this);
	}

	protected override IDisposable CreateSymbolViewModel(ILightSymbol symbol) =>
		_lightSymbolViewModelFactory.Create(symbol, Parameters.SymbolSelection, this);
}
