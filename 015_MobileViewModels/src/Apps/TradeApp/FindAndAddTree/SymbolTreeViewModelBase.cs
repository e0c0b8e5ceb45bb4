using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Core.Tools.Cancellation;
using Core.Tools.Threading.Dispatcher;
using Mobile.Domain.Extensions;
using Mobile.Domain.Repositories;
using Mobile.Domain.Symbols;
using Mobile.ViewModels.Apps.TradeApp.Watchlist.FindSymbols;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Apps.TradeApp.FindAndAddTree;

/// <summary>
/// A page that lists the enabled symbols as a tree: asset classes, then the symbols of their
/// default category, then their other categories with their symbols. The search text narrows the
/// tree to the symbols whose name, description or tags match. Subclasses make the symbol rows.
/// </summary>
public abstract class SymbolTreeViewModelBase<TParameters> : PageViewModel<TParameters>, INavigatableViewModelWithParameter<TParameters>, ISymbolTreeViewModel
	where TParameters : class, new()
{
	private readonly ILazyLightSymbolRepository _lightSymbolRepository;
	private readonly ILightSymbolsFilter _filter;
	private readonly ISymbolGroupsViewModelsFactory _symbolGroupsViewModelsFactory;

	private IReadOnlyList<IAssetClassViewModel> _assetClasses = Array.Empty<IAssetClassViewModel>();
	private bool _isSubscribed;

	protected SymbolTreeViewModelBase(
		ILazyLightSymbolRepository lightSymbolRepository,
		ILightSymbolsFilter filter,
		ISymbolGroupsViewModelsFactory symbolGroupsViewModelsFactory,
		IMainThreadDispatcher mainThreadDispatcher,
		IPrivateCancellationTokenFactory privateCancellationTokenFactory,
		IValidationAdapterFactory validationAdapterFactory)
		: base(mainThreadDispatcher, privateCancellationTokenFactory, validationAdapterFactory)
	{
		_lightSymbolRepository = lightSymbolRepository;
		_filter = filter;
		_symbolGroupsViewModelsFactory = symbolGroupsViewModelsFactory;
	}

	protected TParameters Parameters { get; private set; } = new();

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

	protected override async Task InitializeAsync(TParameters parameters, IPublicCancellationToken cancellationToken)
	{
		await base.InitializeAsync(parameters, cancellationToken);
		Parameters = parameters ?? new TParameters();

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

	/// <summary>
	/// The row of one symbol in the tree.
	/// </summary>
	protected abstract IDisposable CreateSymbolViewModel(ILightSymbol symbol);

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
