/*
 * Keeps one row view model per symbol of the current watchlist repository, in sort order. On every
 * repository change it reconciles the existing rows instead of rebuilding them. The rows live in
 * an observable collection that a UI thread collection mirrors, and a dictionary maps each symbol
 * to its row so existing rows are reused. The loading state is passed on from the repository.
 */
using System.Collections.ObjectModel;
using Core.Container;
using Core.Tools.Threading.Dispatcher;
using Mobile.Domain.Watchlist;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Instrumentation.Collections;

namespace Mobile.ViewModels.Apps.TradeApp.Watchlist;

/// <summary>
/// The rows of the current watchlist, one per symbol in its sort order (a move renumbers it); a symbol that leaves the
/// watchlist has its row disposed. The rows are shown through a UI thread copy.
/// </summary>
[Export(typeof(IWatchlistSymbolListViewModel), Kind = InstanceKind.PerDependency)]
public sealed class WatchlistSymbolListViewModel : ViewModel, IWatchlistSymbolListViewModel
{
    private readonly ICurrentWatchlistSymbolRepository _repository;
    private readonly IWatchlistSymbolViewModelFactory _rowFactory;
    private readonly ObservableCollection<IWatchlistSymbolViewModelBase> _rows = [];
    /// <summary>
    /// Holds the same rows as _rows, keyed by symbol. Both are updated together, so each symbol has
    /// exactly one row.
    /// </summary>
    private readonly Dictionary<IWatchlistSymbolWrapper, IWatchlistSymbolViewModelBase> _rowsBySymbol = [];

    public WatchlistSymbolListViewModel(ICurrentWatchlistSymbolRepository repository, IWatchlistSymbolViewModelFactory rowFactory, IUIThreadDispatcher uiThreadDispatcher)
    {
        _repository = repository;
        _rowFactory = rowFactory;
        Items = new UIThreadCollection<IWatchlistSymbolViewModelBase>(uiThreadDispatcher, _rows);
        _repository.Items.Changed += Synchronize;
        _repository.Items.Cleared += Synchronize;
        _repository.SymbolsOrderChanged += Synchronize;
        _repository.IsLoadingChanged += OnIsLoadingChanged;
        Synchronize();
    }

    public UIThreadCollection<IWatchlistSymbolViewModelBase> Items { get; }

    public bool IsLoading => _repository.IsLoading;

    public bool RepositoryServerDataLoadedOnce => _repository.LoadedServerDataOnce;

    private void OnIsLoadingChanged()
    {
        RaisePropertyChanged(nameof(IsLoading));
        // The loaded-once flag is read from the repository and has no event of its own, so it is
        // raised together with loading changes.
        RaisePropertyChanged(nameof(RepositoryServerDataLoadedOnce));
    }

    private void Synchronize()
    {
        var symbols = _repository.Items.OrderBy(symbol => symbol.WatchlistSymbolItem.SortOrder).ToList();
        // Rows of symbols that are no longer present are removed and disposed first. ToList copies
        // the keys because the loop removes entries from the dictionary.
        foreach (var gone in _rowsBySymbol.Keys.Except(symbols).ToList())
        {
            var row = _rowsBySymbol[gone];
            _rowsBySymbol.Remove(gone);
            _rows.Remove(row);
            row.Dispose();
        }

        // After the removals every row matches a current symbol, and the positions before index
        // already hold symbols 0 to index-1, so inserting or moving to index keeps that prefix
        // intact. Example: rows A, B, C and symbols C, A. B is removed, giving A, C. C moves from
        // 1 to 0, giving C, A, and A is already at 1.
        for (var index = 0; index < symbols.Count; index++)
        {
            if (!_rowsBySymbol.TryGetValue(symbols[index], out var row))
            {
                _rowsBySymbol[symbols[index]] = row = _rowFactory.Create(symbols[index]);
                _rows.Insert(index, row);
            }
            else if (_rows.IndexOf(row) is var current && current != index)
            {
                _rows.Move(current, index);
            }
        }
    }

    public override void Dispose()
    {
        // The handlers are removed first, so no reconciliation runs while the rows are being
        // disposed.
        _repository.Items.Changed -= Synchronize;
        _repository.Items.Cleared -= Synchronize;
        _repository.SymbolsOrderChanged -= Synchronize;
        _repository.IsLoadingChanged -= OnIsLoadingChanged;
        Items.Dispose();
        foreach (var row in _rows)
        {
            row.Dispose();
        }

        base.Dispose();
    }
}
