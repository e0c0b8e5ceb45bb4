using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Threading.Dispatcher;
using Mobile.Domain.Extensions;
using Mobile.Domain.Repositories;
using Mobile.Domain.Symbols;
using Mobile.ViewModels.Apps.TradeApp.FindAndAddTree;
using Mobile.ViewModels.Apps.TradeApp.Watchlist.FindSymbols;
using Mobile.ViewModels.Base;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Apps.TradeApp.FindSymbol;

/// <summary>
/// The page that picks one symbol: the enabled symbols as a tree of asset classes (the symbols of
/// their default category, then their other categories), narrowed by the search text. Tapping a
/// symbol completes the request with it and closes the page; closing the page otherwise completes
/// it with null.
/// </summary>
[Export(InstanceKind.Transient, typeof(FindSymbolTreeViewModel), typeof(IFindSymbolTreeViewModel))]
public class FindSymbolTreeViewModel : PageViewModel<FindSymbolTreeViewModelParameters>,
	IFindSymbolTreeViewModel, INavigatableViewModelWithParameter<FindSymbolTreeViewModelParameters>
{
	private readonly ILazyLightSymbolRepository _lightSymbolRepository;
	private readonly ILightSymbolsFilter _filter;
	private readonly ISymbolGroupsViewModelsFactory _symbolGroupsViewModelsFactory;
	private readonly INavigationService _navigationService;

	private FindSymbolTreeViewModelParameters _parameters = new();
	private IReadOnlyList<IAssetClassViewModel> _assetClasses = Array.Empty<IAssetClassViewModel>();
	private bool _isSubscribed;

	public FindSymbolTreeViewModel(
		ILazyLightSymbolRepository lightSymbolRepository,
		ILightSymbolsFilter filter,
		ISymbolGroupsViewModelsFactory symbolGroupsViewModelsFactory,
		INavigationService navigationService,
		IMainThreadDispatcher mainThreadDispatcher,
		IPrivateCancellationTokenFactory privateCancellationTokenFactory,
		IValidationAdapterFactory validationAdapterFactory)
		: base(mainThreadDispatcher, privateCancellationTokenFactory, validationAdapterFactory)
	{
		_lightSymbolRepository = lightSymbolRepository;
		_filter = filter;
		_symbolGroupsViewModelsFactory = symbolGroupsViewModelsFactory;
		_navigationService = navigationService;
	}

	public override string AnalyticScreenId => "FindSymbol";

	public override string Title => MobileStrings.FindSymbolWindowTitle;

	public IReadOnlyList<IAssetClassViewModel> AssetClasses
	{
		get => _assetClasses;
		private set => SetProperty(ref _assetClasses, value);
	}

	public string SearchText
	{
		get => _filter.Text;
		set
		{
			if (_filter.Text == value)
				return;

			// The filter raises Changed, which rebuilds the tree.
			_filter.Text = value;
			RaisePropertyChanged(nameof(SearchText));
		}
	}

	protected override async Task InitializeAsync(FindSymbolTreeViewModelParameters parameters, IPublicCancellationToken cancellationToken)
	{
		await base.InitializeAsync(parameters, cancellationToken);
		_parameters = parameters ?? new FindSymbolTreeViewModelParameters();

		_lightSymbolRepository.LoadItemsIfNeeded();
		await _lightSymbolRepository.ReadyAsync(cancellationToken);
		if (cancellationToken.IsCanceled)
			return;

		RebuildTree();

		_filter.Changed += RebuildTree;
		_lightSymbolRepository.EnabledSymbols.Changed += RebuildTree;
		_isSubscribed = true;
	}

	private void Pick(ILightSymbol symbol)
	{
		_parameters.Result.TrySetResult(symbol);
		_navigationService.TryDisposeAndClose(this);
	}

	private void RebuildTree()
	{
		var oldAssetClasses = _assetClasses;

		AssetClasses = _lightSymbolRepository.EnabledSymbols
			.Where(symbol => symbol.AssetClass != null && _filter.MatchesTheFilter(symbol))
			.GroupBy(symbol => symbol.AssetClass.Id)
			.Select(group => group.ToList())
			.OrderBy(group => group[0].AssetClass.SortingNumber)
			.ThenBy(group => group[0].AssetClass.Name, StringComparer.OrdinalIgnoreCase)
			.Select(CreateAssetClassViewModel)
			.ToList();

		foreach (var assetClass in oldAssetClasses)
			assetClass.Dispose();
	}

	private IAssetClassViewModel CreateAssetClassViewModel(List<ILightSymbol> symbolsOfAssetClass)
	{
		var defaultCategorySymbols = OrderSymbols(symbolsOfAssetClass
				.Where(symbol => symbol.SymbolCategory == null || symbol.SymbolCategory.IsDefault))
			.Select(CreateSymbolViewModel)
			.ToList();

		var categories = symbolsOfAssetClass
			.Where(symbol => symbol.SymbolCategory is { IsDefault: false })
			.GroupBy(symbol => symbol.SymbolCategory.Id)
			.Select(group => group.ToList())
			.OrderBy(group => group[0].SymbolCategory.SortingNumber)
			.ThenBy(group => group[0].SymbolCategory.Name, StringComparer.OrdinalIgnoreCase)
			.Select(group => (IDisposable)_symbolGroupsViewModelsFactory.CreateSymbolCategoryViewModel(
				group[0].SymbolCategory,
				OrderSymbols(group).Select(CreateSymbolViewModel).ToList()))
			.ToList();

		return _symbolGroupsViewModelsFactory.CreateAssetClassViewModel(symbolsOfAssetClass[0].AssetClass, defaultCategorySymbols, categories);
	}

	private static IEnumerable<ILightSymbol> OrderSymbols(IEnumerable<ILightSymbol> symbols) =>
		symbols.OrderBy(symbol => symbol.SortingNumber).ThenBy(symbol => symbol.Name, StringComparer.OrdinalIgnoreCase);

	private IDisposable CreateSymbolViewModel(ILightSymbol symbol) => new FindSymbolItemViewModel(symbol, Pick);

	public override void Dispose()
	{
		if (_isSubscribed)
		{
			_filter.Changed -= RebuildTree;
			_lightSymbolRepository.EnabledSymbols.Changed -= RebuildTree;
		}

		foreach (var assetClass in _assetClasses)
			assetClass.Dispose();

		// Closed without a pick.
		_parameters.Result.TrySetResult(null);
		base.Dispose();
	}
}
