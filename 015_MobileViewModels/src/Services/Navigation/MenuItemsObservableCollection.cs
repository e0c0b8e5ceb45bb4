/*
 * Presents a filtered view of the injected menu items: only visible items, starting at the first
 * valid top-most item, with runs of adjacent separators collapsed. A visibility change on any item
 * rebuilds the whole list and raises a single Reset. The collection owns the items, so Dispose
 * unsubscribes from each one and disposes it.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using Core.Container;
using Core.Tools.Extensions;
using Mobile.ViewModels.Apps.Menu;
using Mobile.ViewModels.Apps.Menu.Items;

namespace Mobile.ViewModels.Services.Navigation;

[Export(typeof(IMenuItemsObservableCollection), InstanceKind.Transient)]
public class MenuItemsObservableCollection : IMenuItemsObservableCollection
{
    private readonly IEnumerable<IMenuItemViewModelBase> _sourceMenuItemViewModels;
    private readonly IList<IMenuItemViewModelBase> _internalList = new List<IMenuItemViewModelBase>();

    public MenuItemsObservableCollection(IEnumerable<IMenuItemViewModelBase> sourceMenuItemViewModels)
    {
        _sourceMenuItemViewModels = sourceMenuItemViewModels;
        _sourceMenuItemViewModels.ForEach(vm => vm.IsVisibleChanged += OnMenuItemPropertyChanged);
        // The initial build raises no event, since no handler can be attached yet.
        ResetCollection();
    }

    public IEnumerator<IMenuItemViewModelBase> GetEnumerator()
    {
        return _internalList.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }

    public event NotifyCollectionChangedEventHandler? CollectionChanged;

    private void OnMenuItemPropertyChanged()
    {
        ResetCollection();
        CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
    }

    private void ResetCollection()
    {
        _internalList.Clear();
        _internalList.AddRange(GetFilteredMenuItems());
    }

    private IEnumerable<IMenuItemViewModelBase> GetFilteredMenuItems()
    {
        // Example, with only B a valid top item: visible [Sep, A, B, Sep, Sep, C] skips Sep and A,
        // giving [B, Sep, Sep, C], then [B, Sep, C].
        List<IMenuItemViewModelBase> filteredMenuItems = _sourceMenuItemViewModels
            .Where(vm => vm.IsVisible)
            .SkipWhile(vm => !vm.IsValidTopMostItem)
            .ToList();

        RemoveMultipleSeparators(filteredMenuItems);

        return filteredMenuItems;
    }

    private static void RemoveMultipleSeparators(IList<IMenuItemViewModelBase> filteredMenuItems)
    {
        // Walks backward so removals do not shift the lower indices still to be visited; a run of
        // three separators loses the last two, one per step, leaving one.
        for (int i = filteredMenuItems.Count - 1; i > 0; i--)
        {
            if (filteredMenuItems[i] is MenuSeparatorViewModel &&
                filteredMenuItems[i - 1] is MenuSeparatorViewModel)
            {
                filteredMenuItems.Remove(filteredMenuItems[i]);
            }
        }
    }

    public void Dispose()
    {
        foreach (IMenuItemViewModelBase vm in _sourceMenuItemViewModels)
        {
            vm.IsVisibleChanged -= OnMenuItemPropertyChanged;
            vm.DisposeIfDisposable();
        }
    }
}
