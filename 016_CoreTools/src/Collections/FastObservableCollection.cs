using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;

namespace Core.Tools.Collections;

/// <summary>
/// An observable collection with bulk operations. A bulk change larger than DeferLevel items (or
/// any size with DeferMode.On) raises one Reset instead of one event per item.
/// </summary>
public class FastObservableCollection<T> : ObservableCollection<T>
{
    /// <summary>
    /// In Auto mode, bulk operations on more than this many items send a single Reset.
    /// </summary>
    public const int DeferLevel = 100;

    private bool _notificationsSuppressed;

    public FastObservableCollection()
    {
    }

    public FastObservableCollection(IEnumerable<T> collection) : base(collection)
    {
    }

    public FastObservableCollection(List<T> list) : base(list)
    {
    }

    public void AddRange(IEnumerable<T> items, DeferMode deferMode = DeferMode.Auto)
    {
        var itemsAsList = items as IList<T> ?? items.ToList();
        RunBulk(itemsAsList.Count, deferMode, () =>
        {
            foreach (var item in itemsAsList)
            {
                Add(item);
            }
        });
    }

    public void RemoveRange(IEnumerable<T> items, DeferMode deferMode = DeferMode.Auto)
    {
        var itemsAsList = items as IList<T> ?? items.ToList();
        RunBulk(itemsAsList.Count, deferMode, () =>
        {
            foreach (var item in itemsAsList)
            {
                Remove(item);
            }
        });
    }

    /// <summary>
    /// Clears the collection and fills it with the new items.
    /// </summary>
    public void ReplaceRange(IEnumerable<T> newItems, DeferMode deferMode = DeferMode.Auto)
    {
        var itemsAsList = newItems as IList<T> ?? newItems.ToList();
        RunBulk(Math.Max(itemsAsList.Count, Count), deferMode, () =>
        {
            Clear();
            foreach (var item in itemsAsList)
            {
                Add(item);
            }
        });
    }

    protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
    {
        if (!_notificationsSuppressed)
        {
            base.OnCollectionChanged(e);
        }
    }

    protected override void OnPropertyChanged(PropertyChangedEventArgs e)
    {
        if (!_notificationsSuppressed)
        {
            base.OnPropertyChanged(e);
        }
    }

    private void RunBulk(int count, DeferMode deferMode, Action change)
    {
        var defer = deferMode == DeferMode.On || (deferMode == DeferMode.Auto && count > DeferLevel);
        if (!defer || _notificationsSuppressed)
        {
            change();
            return;
        }

        _notificationsSuppressed = true;
        try
        {
            change();
        }
        finally
        {
            _notificationsSuppressed = false;
            // The per-item events were dropped, so Count, the indexer and a Reset tell listeners
            // to reread everything.
            OnPropertyChanged(new PropertyChangedEventArgs(nameof(Count)));
            OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }
    }
}
