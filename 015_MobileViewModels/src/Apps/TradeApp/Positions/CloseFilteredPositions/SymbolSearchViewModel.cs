/*
 * Runs a searchable multi-select list of symbols that narrows which positions the positions filter
 * covers. Repository symbols pass through a text filter into a view model collection of rows.
 * Every row shares one collection of selected ids. Each change to that collection is copied into
 * the positions filter and recomputes AreAllSymbolsSelected. Search text goes into the text
 * filter, and a filter change reselects exactly the visible symbols. The owner calls
 * UpdatePositionsCount to refresh per-row counts.
 */
using System;
using System.Linq;
using Core.Binding.Core;
using Core.Container;
using Core.Tools.Extensions;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Repositories.Collections;
using Mobile.Domain.Repositories.Collections.Filtering;
using Mobile.Domain.Repositories.Collections.Sorting;
using Mobile.Domain.Symbols;
using Mobile.Domain.Trading.Positions;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Instrumentation.Collections;
using Mobile.ViewModels.Localization;
using StrongInject;

namespace Mobile.ViewModels.Apps.TradeApp.Positions.CloseFilteredPositions;

[Export(InstanceKind.Transient, typeof(ISymbolSearchViewModel))]
public class SymbolSearchViewModel : ViewModel, ISymbolSearchViewModel, IRepositoryItemsChangedEventListener
{
    private readonly IThreadSafeField<bool> _allSymbolsSelectedField;
    private readonly IBrokerSpecificStringsProvider _brokerSpecificStringsProvider;
    /// <summary>
    /// Symbols that pass the current search text, and the source of the visible rows.
    /// </summary>
    private readonly IFilteredRepositoryItemsCollection<ISymbol> _filteredSymbolModels;
    private readonly IPositionsFilter _positionsFilter;
    private readonly IViewModelCollection<ISelectableSymbolViewModel> _selectableSymbolViewModels;
    /// <summary>
    /// The single selection store handed to every row. Rows and this class both mutate it and both
    /// listen to its change event.
    /// </summary>
    private readonly RepositoryItemsCollection<long> _selectedSymbolModelIds;
    private readonly ISymbolModelFilter _symbolModelFilter;
    private readonly IDisposableRepositoryItems<ISymbol> _symbolModels;

    private readonly IThreadSafeField<string> _symbolSearchTextField;

    public SymbolSearchViewModel(IDisposableRepositoryItems<ISymbol> symbolModels,
        IPositionsFilter positionsFilter,
        Func<ISymbolModelFilter> symbolModelFilterFactory,
        IFilteredRepositoryItemsCollectionFactory filteredRepositoryItemsCollectionFactory,
        IViewModelCollectionFactory viewModelCollectionFactory,
        IBrokerSpecificStringsProvider brokerSpecificStringsProvider,
        Func<ISymbol, IRepositoryItemsCollection<long>, ISelectableSymbolViewModel> selectableSymbolViewModelFactory,
        IMobileRelayCommandFactory mobileRelayCommandFactory)
    {
        _brokerSpecificStringsProvider = brokerSpecificStringsProvider;
        _symbolModelFilter = symbolModelFilterFactory.Invoke();
        _symbolModels = symbolModels;
        _positionsFilter = positionsFilter;

        _filteredSymbolModels =
            filteredRepositoryItemsCollectionFactory.Create(_symbolModels, _symbolModelFilter);

        // Every symbol starts selected, even before any search.
        _selectedSymbolModelIds = new RepositoryItemsCollection<long>(_symbolModels.Select(model => model.Id));

        _selectableSymbolViewModels = viewModelCollectionFactory.Create(_filteredSymbolModels,
            symbol => selectableSymbolViewModelFactory.Invoke(symbol, _selectedSymbolModelIds));
        SelectableSymbolsList = _selectableSymbolViewModels.AsUIThreadCollection();

        _symbolSearchTextField = ThreadSafeFields.CreateMutable<string>(this, OnSymbolSearchText);
        // Starts true when there is any symbol, matching the all-selected id set built above.
        _allSymbolsSelectedField = ThreadSafeFields.CreateMutable(this, _symbolModels.Any());
        ClearSymbolSearchTextCommand = mobileRelayCommandFactory.Create(() => SymbolSearchText = null);
        // Select-all can run only while the search shows at least one symbol.
        ToggleAreAllSymbolsSelectedCommand =
            mobileRelayCommandFactory.Create(ToggleAreAllSymbolsSelected, () => _filteredSymbolModels.Any());

        _symbolModelFilter.Changed += OnSymbolModelFilterChanged;
        _selectedSymbolModelIds.ChangedEvent.AddListener(this);
    }

    /// <summary>
    /// The positions filter receives the selection only here, so it stays unset until the first
    /// change to the collection.
    /// </summary>
    public void OnCollectionChanged()
    {
        // ToList hands over a snapshot, so later edits to the collection do not alter what the
        // filter holds.
        _positionsFilter.SelectedSymbolModelIds = _selectedSymbolModelIds.ToList();

        UpdateAreAllSymbolsSelectedState();
    }

    public string SymbolSearchText
    {
        get => _symbolSearchTextField.Get();
        set => _symbolSearchTextField.Set(value);
    }

    public bool AreAllSymbolsSelected
    {
        get => _allSymbolsSelectedField.Get();

        private set => _allSymbolsSelectedField.Set(value);
    }

    public string FindSymbolHint => _brokerSpecificStringsProvider.FindSymbolHint;

    public IUIThreadCollection<ISelectableSymbolViewModel> SelectableSymbolsList { get; }

    public IMobileCommand ClearSymbolSearchTextCommand { get; }

    public IMobileCommand ToggleAreAllSymbolsSelectedCommand { get; }

    /// <summary>
    /// Each row counts the positions whose symbol id equals its own; for example, two positions on
    /// symbol 5 set row 5's count to 2. The cost grows with rows times positions.
    /// </summary>
    public void UpdatePositionsCount(IRepositoryItems<IPosition> filteredPositions)
    {
        _selectableSymbolViewModels.ForEach(vm =>
        {
            vm.SetPositionsCount(filteredPositions.Count(position => position.Symbol.Id == vm.SymbolModelId));
        });
    }

    private void OnSymbolSearchText(string value)
    {
        _symbolModelFilter.Text = value;

        // Clearing the search also recomputes the all-selected flag directly, not only through the
        // filter's change event.
        if (value == null)
        {
            UpdateAreAllSymbolsSelectedState();
        }
    }

    private void ToggleAreAllSymbolsSelected()
    {
        AreAllSymbolsSelected = !AreAllSymbolsSelected;

        // Turning the toggle on selects only the visible symbols. Turning it off clears every
        // selection, including symbols hidden by the search.
        if (AreAllSymbolsSelected)
        {
            CheckAllFilteredSymbols();
        }
        else
        {
            UncheckAllSymbols();
        }
    }

    private void UncheckAllSymbols()
    {
        _selectedSymbolModelIds.Clear();
    }

    private void CheckAllFilteredSymbols()
    {
        // Clearing first makes the selection exactly the visible set. For example, with symbols A,
        // B and C and a search showing only A, the selection becomes {A}.
        UncheckAllSymbols();

        _selectedSymbolModelIds.AddRange(_filteredSymbolModels.Select(model => model.Id));
    }

    private void OnSymbolModelFilterChanged()
    {
        // Each change of the search re-selects exactly the symbols that now match.
        CheckAllFilteredSymbols();
    }

    private void UpdateAreAllSymbolsSelectedState()
    {
        var filteredSymbolModelIds = _filteredSymbolModels.Select(model => model.Id).ToList();

        // An empty visible list always yields false, even with an empty selection. Otherwise the
        // visible ids are compared with the selected ids through AreEquivalent.
        AreAllSymbolsSelected = filteredSymbolModelIds.Any() &&
                                filteredSymbolModelIds.AreEquivalent(_selectedSymbolModelIds);

        // The visible list may have become empty or non-empty, so the command's enabled state is
        // re-queried.
        ToggleAreAllSymbolsSelectedCommand.RaiseCanExecuteChanged();
    }

    public override void Dispose()
    {
        // Event hookups are removed before disposal so that no callback reaches disposed fields.
        _symbolModelFilter.Changed -= OnSymbolModelFilterChanged;
        _selectedSymbolModelIds.ChangedEvent.RemoveListener(this);

        // This view model disposes the symbol repository it was given, along with everything
        // derived from it.
        _symbolModels.Dispose();
        _filteredSymbolModels.Dispose();
        SelectableSymbolsList.Dispose();

        _symbolSearchTextField.Dispose();
        _allSymbolsSelectedField.Dispose();

        ClearSymbolSearchTextCommand.Dispose();
        ToggleAreAllSymbolsSelectedCommand.Dispose();

        base.Dispose();
    }
}
