/*
 * View model for the edit-watchlist screen. It mirrors the current watchlist symbol repository's
 * items as a sorted collection of row view models. The rows are created by the injected factory,
 * matched to items by wrapper identity, ordered by SortOrder, and exposed as a UI-thread
 * collection. Move turns a drag-and-drop into a before or after reorder on the dragged row. The
 * collection is sorted again whenever the repository reports a change in order.
 */
using System;
using System.Linq;
using Core.Container;
using Mobile.Domain.Repositories.Collections.Sorting;
using Mobile.Domain.Watchlist;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.TradeApp.Watchlist.Commands;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Instrumentation.Collections;
using UIThreadCollection = Mobile.ViewModels.Instrumentation.Collections.UIThreadCollection<Mobile.ViewModels.Apps.TradeApp.Watchlist.IEditWatchlistSymbolViewModel>;

namespace Mobile.ViewModels.Apps.TradeApp.Watchlist;

[Export(InstanceKind.Transient, typeof(IEditWatchlistViewModel), typeof(EditWatchlistViewModel))]
public class EditWatchlistViewModel : ViewModel, IEditWatchlistViewModel
{
	private readonly ICurrentWatchlistSymbolRepository _currentWatchlistSymbolRepository;
	private readonly ISortedViewModelCollection<IEditWatchlistSymbolViewModel> _sortedItems;

	public EditWatchlistViewModel(
		Func<IWatchlistSymbolWrapper, IEditWatchlistSymbolViewModel> watchlistItemViewModelFactory,
		ICurrentWatchlistSymbolRepository currentWatchlistSymbolRepository,
		IViewModelCollectionFactory viewModelCollectionFactory,
		IAddSymbolsCommand addSymbolsCommand)
	{
		_currentWatchlistSymbolRepository = currentWatchlistSymbolRepository;
		AddSymbolsCommand = addSymbolsCommand;
		// Interfaces cannot overload ==, so a row matches an item only when it holds that same
		// wrapper reference.
		_sortedItems = viewModelCollectionFactory.CreateSorted(_currentWatchlistSymbolRepository.Items,
			watchlistItemViewModelFactory.Invoke,
			(model, viewModel) => viewModel.SymbolWrapper == model,
			new ItemsRelayComparer<IEditWatchlistSymbolViewModel>((firstViewModel, secondViewModel) =>
				firstViewModel.SortOrder.CompareTo(secondViewModel.SortOrder)));
		Items = _sortedItems.AsUIThreadCollection();

		_currentWatchlistSymbolRepository.SymbolsOrderChanged += OnSymbolOrderChanged;
	}

	public UIThreadCollection Items { get; }
	public IAddSymbolsCommand AddSymbolsCommand { get; }

    /// <summary>
    /// Both indices are positions in the sorted collection. Dragging from 1 to 3 calls
    /// TrySetSortOrderAfter(3, name of the item at 3). Dragging from 3 to 1 calls
    /// TrySetSortOrderBefore(1, name of the item at 1). Equal indices take the Before branch.
    /// </summary>
    public void Move(int dragIndex, int dropIndex)
    {
		var dragItem = _sortedItems.ElementAt(dragIndex);
		var dropItem = _sortedItems.ElementAt(dropIndex);
		// determine if we're moving "up" from a lower index, or "down" from a higher index
		if (dragIndex < dropIndex)
		{
            if (!dragItem.TrySetSortOrderAfter(dropIndex, dropItem.SymbolWrapper.WatchlistSymbolItem.Name))
			{
                // When the row refuses the move (manager not ready or watchlist not dynamic), the
                // collection is refreshed instead of keeping the dropped position.
                _sortedItems.Refresh();
				return;
			}
        }
		else
		{
			if(!dragItem.TrySetSortOrderBefore(dropIndex, dropItem.SymbolWrapper.WatchlistSymbolItem.Name))
            {
                _sortedItems.Refresh();
            }
		}
    }

	public string Title => MobileStrings.EditWatchlist;
	public string AnalyticScreenId => "EditWatchList";


	private void OnSymbolOrderChanged()
	{
		_sortedItems.Sort(true);
	}

	public override void Dispose()
	{
		// Unsubscribes before disposing the collection, so a late order-change event cannot sort a
		// disposed collection.
		_currentWatchlistSymbolRepository.SymbolsOrderChanged -= OnSymbolOrderChanged;
		Items.Dispose();
		AddSymbolsCommand.Dispose();
		base.Dispose();
	}
}
