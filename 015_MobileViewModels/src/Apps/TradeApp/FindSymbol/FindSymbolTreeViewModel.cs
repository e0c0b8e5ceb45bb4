using System;
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Threading.Dispatcher;
using Mobile.Domain.Repositories;
using Mobile.Domain.Symbols;
using Mobile.ViewModels.Apps.TradeApp.FindAndAddTree;
using Mobile.ViewModels.Apps.TradeApp.Watchlist.FindSymbols;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Apps.TradeApp.FindSymbol;

/// <summary>
/// The page that picks one symbol from the symbol tree (see SymbolTreeViewModelBase). Tapping a
/// symbol completes the request with it and closes the page; closing the page otherwise completes
/// it with null.
/// </summary>
[Export(InstanceKind.Transient, typeof(FindSymbolTreeViewModel), typeof(IFindSymbolTreeViewModel))]
public class FindSymbolTreeViewModel : SymbolTreeViewModelBase<FindSymbolTreeViewModelParameters>, IFindSymbolTreeViewModel
{
	private readonly INavigationService _navigationService;

	public FindSymbolTreeViewModel(
		ILazyLightSymbolRepository lightSymbolRepository,
		ILightSymbolsFilter filter,
		ISymbolGroupsViewModelsFactory symbolGroupsViewModelsFactory,
		INavigationService navigationService,
		IMainThreadDispatcher mainThreadDispatcher,
		IPrivateCancellationTokenFactory privateCancellationTokenFactory,
		IValidationAdapterFactory validationAdapterFactory)
		: base(lightSymbolRepository, filter, symbolGroupsViewModelsFactory, mainThreadDispatcher, privateCancellationTokenFactory, validationAdapterFactory)
	{
		_navigationService = navigationService;
	}

	public override string AnalyticScreenId => "FindSymbol";

	public override string Title => MobileStrings.FindSymbolWindowTitle;

	protected override IDisposable CreateSymbolViewModel(ILightSymbol symbol) => new FindSymbolItemViewModel(symbol, Pick);

	private void Pick(ILightSymbol symbol)
	{
		Parameters.Result.TrySetResult(symbol);
		_navigationService.TryDisposeAndClose(this);
	}

	public override void Dispose()
	{
		// Closed without a pick.
		Parameters.Result.TrySetResult(null);
		base.Dispose();
	}
}
