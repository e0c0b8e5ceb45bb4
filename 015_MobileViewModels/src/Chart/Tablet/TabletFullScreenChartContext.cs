/*
 * Tracks which symbol the tablet full-screen chart shows and which item on it is selected. Until a
 * symbol is set, it waits for the current watchlist to finish loading and then picks the item with
 * the lowest sort order. Once a symbol exists it stops listening to the watchlist. Changing the
 * symbol clears the selection.
 */
using Core.Tools.Extensions;
using System.Diagnostics.CodeAnalysis;
using Mobile.Domain.Instrumentation;
using Mobile.Domain.Repositories;
using Mobile.Domain.Symbols;
using System;
using System.Collections.Generic;
using System.Linq;
using Mobile.Domain.Watchlist;

namespace Mobile.ViewModels.Chart.Tablet;

public class TabletFullScreenChartContext : ITabletFullScreenChartContext, IDisposable
{
    private readonly ICurrentWatchlistSymbolRepository _currentWatchlistSymbolRepository;
    /// <summary>
    /// A set, so adding the same delegate twice stores it once and a single removal detaches it.
    /// </summary>
    private readonly HashSet<Action> _selectedItemChangedListeners = new();
    private IDomainObjectWithId? _selectedItemEntity;
    private ISymbol? _symbol;

    public TabletFullScreenChartContext(ICurrentWatchlistSymbolRepository currentWatchlistSymbolRepository)
    {
        _currentWatchlistSymbolRepository = currentWatchlistSymbolRepository;

        // Loading may still be in progress here, so the first attempt is retried each time the
        // loading state changes.
        _currentWatchlistSymbolRepository.IsLoadingChanged += TryInitializeSymbol;

        TryInitializeSymbol();
    }

    public ISymbol? Symbol
    {
        get
        {
            return _symbol;
        }

        private set
        {
            // This is a reference comparison, so setting the same symbol raises nothing and keeps
            // the current selection.
            if (_symbol == value)
            {
                return;
            }

            _symbol = value;
            // Because the selection is cleared first, SelectedItemChanged fires before
            // SymbolChanged whenever an item was selected.
            SelectedItem = null;

            SymbolChanged.Raise();
        }
    }

    public IDomainObjectWithId? SelectedItem
    {
        get
        {
            return _selectedItemEntity;
        }

        private set
        {
            // Uses Equals, so an object that is equal but distinct does not count as a change.
            if (Equals(_selectedItemEntity, value))
            {
                return;
            }

            _selectedItemEntity = value;

            // Iterating over a copy lets a listener unsubscribe while it is being notified.
            foreach (var listener in _selectedItemChangedListeners.ToArray())
            {
                listener.Raise();
            }
        }
    }

    public event Action? SymbolChanged;

    public event Action SelectedItemChanged
    {
        add
        {
            _selectedItemChangedListeners.Add(value);
        }

        remove
        {
            _selectedItemChangedListeners.Remove(value);
        }
    }

    public void ChangeSymbol(ISymbol symbol)
    {
        Symbol = symbol;
    }

    public void SelectItem(ISymbol symbol, IDomainObjectWithId domainObject)
    {
        // Changing the symbol clears the old selection, and the next step then sets the new one.
        if (symbol != Symbol)
        {
            ChangeSymbol(symbol);
        }

        SelectedItem = domainObject;
    }

    public void UnselectItemsFor(ISymbol symbol)
    {
        // Requests for any symbol other than the one currently shown are ignored.
        if (Symbol != symbol)
        {
            return;
        }

        SelectedItem = null;
    }

    private void TryInitializeSymbol()
    {
        // Once a symbol exists, whether set here or by a caller, the watchlist is no longer
        // needed.
        if (Symbol is not null)
        {
            UnsubscribeFromCurrentWatchlistSymbolRepository();
            return;
        }

        if (_currentWatchlistSymbolRepository.IsLoading || _currentWatchlistSymbolRepository.Items.Count == 0)
        {
            return;
        }

        // Example: items with sort orders 3, 1 and 2 yield the item with order 1.
        var watchlistItem = _currentWatchlistSymbolRepository
            .Items.MinBy(wrapper => wrapper.WatchlistSymbolItem.SortOrder)
            ?.WatchlistSymbolItem;

        var initSymbol = watchlistItem?.TryGetSymbolModel();

        // A watchlist item without a resolvable symbol model leaves the context waiting for the
        // next loading change.
        if (initSymbol is null)
        {
            return;
        }

        ChangeSymbol(initSymbol);

        UnsubscribeFromCurrentWatchlistSymbolRepository();
    }

    private void UnsubscribeFromCurrentWatchlistSymbolRepository()
    {
        _currentWatchlistSymbolRepository.IsLoadingChanged -= TryInitializeSymbol;
    }

    public void Dispose()
    {
        UnsubscribeFromCurrentWatchlistSymbolRepository();
    }
}
