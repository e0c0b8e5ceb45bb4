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
using Mobile.ViewModels.Apps.TradeApp.TradeTabs;
using Mobile.ViewModels.Apps.TradeApp.Watchlist.FindSymbols;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Services.Analytic;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Apps.TradeApp.FindAndAddTree;

/// <summary>
/// The page that lists the enabled symbols as a tree: asset classes, then the symbols of their
/// default category, then their other categories with their symbols. The search text narrows the
/// tree to the symbols whose name, description or tags match. Each symbol row adds the symbol to
/// or removes it from the current watchlist at once, so closing the page has nothing left to save.
/// </summary>
[Export(InstanceKind.Transient, typeof(FindAndAddSymbolTreeViewModel), typeof(IFindAndAddSymbolTreeViewModel))]
public class FindAndAddSymbolTreeViewModel : PageViewModel<FindAndAddSymbolTreeViewModelParameters>,
	IFindAndAddSymbolTreeViewModel, INavigatableViewModelWithParameter<FindAndAddSymbolTreeViewModelParameters>
{
	private readonly ILazyLightSymbolRepository _lightSymbolRepository;
	private readonly ILightSymbolsFilter _filter;
	private readonly ILightSymbolViewModelFactory _lightSymbolViewModelFactory;
	private readonly ISymbolGroupsViewModelsFactory _symbolGroupsViewModelsFactory;
	private readonly INavigationService _navigationService;

	private FindAndAddSymbolTreeViewModelParameters _parameters = new();
	private IReadOnlyList<IAssetClassViewModel> _assetClasses = Array.Empty<IAssetClassViewModel>();
	private bool _isSubscribed;

	public FindAndAddSymbolTreeViewModel(
		ILazyLightSymbolRepository lightSymbolRepository,
		ILightSymbolsFilter filter,
		ILightSymbolViewModelFactory lightSymbolViewModelFactory,
		ISymbolGroupsViewModelsFactory symbolGroupsViewModelsFactory,
		INavigationService navigationService,
		IMainThreadDispatcher mainThreadDispatcher,
		IPrivateCancellationTokenFactory privateCancellationTokenFactory,
		IValidationAdapterFactory validationAdapterFactory)
		: base(mainThreadDispatcher, privateCancellationTokenFactory, validationAdapterFactory)
	{
		_lightSymbolRepository = lightSymbolRepository;
		_filter = filter;
		_lightSymbolViewModelFactory = lightSymbolViewModelFactory;
		_symbolGroupsViewModelsFactory = symbolGroupsViewModelsFactory;
		_navigationService = navigationService;
	}

	public override string AnalyticScreenId => AnalyticScreen.FindAndAddSymbols;

	/// <summary>
	/// The tree, one entry per asset class that has matching symbols, in the asset classes' order.
	/// </summary>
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

	protected override async Task InitializeAsync(FindAndAddSymbolTreeViewModelParameters parameters, IPublicCancellationToken cancellationToken)
	{
		await base.InitializeAsync(parameters, cancellationToken);
		_parameters = parameters ?? new FindAndAddSymbolTreeViewModelParameters();

		// The light symbols are loaded on demand; the tree is built once they are there.
		_lightSymbolRepository.LoadItemsIfNeeded();
		await _lightSymbolRepository.ReadyAsync(cancellationToken);
		if (cancellationToken.IsCanceled)
			return;

		RebuildTree();

		_filter.Changed += RebuildTree;
		_lightSymbolRepository.EnabledSymbols.Changed += RebuildTree;
		_isSubscribed = true;
	}

	public void ApplyAndClose()
	{
		// The rows have already changed the watchlist, so only the page is left to close.
		if (_parameters.ShowTradeAppAfterClose)
		{
			_navigationService.SetBackStack(typeof(TradeAppViewModel), new TradeAppViewModelParameters());
			return;
		}

		_navigationService.TryDisposeAndClose(this);
	}

	private void RebuildTree()
	{
		var oldAssetClasses = _assetClasses;

		var symbols = _lightSymbolRepository.EnabledSymbols
			.Where(symbol => symbol.AssetClass != null && _filter.MatchesTheFilter(symbol))
			.ToList();

		var assetClasses = symbols
			.GroupBy(symbol => symbol.AssetClass.Id)
			.Select(group => group.ToList())
			.OrderBy(group => group[0].AssetClass.SortingNumber)
			.ThenBy(group => group[0].AssetClass.Name, StringComparer.OrdinalIgnoreCase)
			.Select(CreateAssetClassViewModel)
			.ToList();

		AssetClasses = assetClasses;

		foreach (var assetClass in oldAssetClasses)
			assetClass.Dispose();
	}

	private IAssetClassViewModel CreateAssetClassViewModel(List<ILightSymbol> symbolsOfAssetClass)
	{
		// Symbols without a category or in the default one sit directly under the asset class.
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

	private IDisposable CreateSymbolViewModel(ILightSymbol symbol) =>
		_lightSymbolViewModelFactory.Create(symbol, _parameters.SymbolSelection, this);

	public override void Dispose()
	{
		if (_isSubscribed)
		{
			_filter.Changed -= RebuildTree;
			_lightSymbolRepository.EnabledSymbols.Changed -= RebuildTree;
		}

		foreach (var assetClass in _assetClasses)
			assetClass.Dispose();

		base.Dispose();
	}
}
