/*
 * Presents a source collection as a read-only list with an optional header object before its items
 * and an optional footer object after them. Reset rebuilds an inner observable collection as
 * header, source items and footer. That inner collection backs every read member and raises the
 * CollectionChanged event. After TryToActivate, changes raised by the source are replayed into the
 * inner collection with indices shifted past the header, until DeactivateIfNeeded unsubscribes.
 * Changing the header, the footer or their visibility rebuilds the whole list.
 */
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Linq;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Extensions;
using Core.Tools.Threading.Asserts;
using INotifyCollectionChanged = System.Collections.Specialized.INotifyCollectionChanged;

namespace Mobile.ViewModels.Instrumentation.Collections;

public class DecoratedCollectionAdapter : IList, INotifyCollectionChanged
{
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger("DecoratedCollectionAdapter");

    /// <summary>
    /// Mirror of the displayed sequence: slot 0 holds the header when HasHeader is true, then the
    /// source items in source order, then the footer when HasFooter is true.
    /// </summary>
    private readonly ObservableCollectionWithAsserts<object> _internalCollection = new();

    private readonly bool _hasFooterTemplate;
    private readonly bool _hasHeaderTemplate;
    private readonly IEnumerable _originalCollection;
    private readonly object _syncRoot;

    /// <summary>
    /// True only between TryToActivate and DeactivateIfNeeded; it stops TryToActivate from
    /// subscribing to the source twice.
    /// </summary>
    private bool _activated;
    private object _footer;
    private object _header;
    private bool _isFooterVisible;
    private bool _isHeaderVisible;

    public DecoratedCollectionAdapter(IEnumerable originalCollection, bool hasHeaderTemplate,
        bool hasFooterTemplate)
    {
        ThreadAssert.IsUI();
        _originalCollection = originalCollection;
        _hasHeaderTemplate = hasHeaderTemplate;
        _hasFooterTemplate = hasFooterTemplate;
        _syncRoot = new object();
        // Both parts start visible, so the Reset below already reserves a header or footer slot
        // when its template flag is set; Header and Footer are still null here, so that slot holds
        // null until they are assigned.
        _isHeaderVisible = true;
        _isFooterVisible = true;
        Reset();
    }

    private INotifyCollectionChanged OriginalCollectionAsNotifyCollectionChanged
        => OriginalCollection as INotifyCollectionChanged;

    public bool IsHeaderVisible
    {
        get => _isHeaderVisible;
        set
        {
            if (_isHeaderVisible == value)
                return;

            _isHeaderVisible = value;
            Reset();
        }
    }

    /// <summary>
    /// A header slot exists only when a header template was given and the header is visible; the
    /// header object itself may be null and still occupies the slot.
    /// </summary>
    public bool HasHeader
    {
        get
        {
            ThreadAssert.IsUI();
            return _hasHeaderTemplate && IsHeaderVisible;
        }
    }

    public bool IsFooterVisible
    {
        get => _isFooterVisible;
        set
        {
            if (_isFooterVisible == value)
                return;

            _isFooterVisible = value;
            Reset();
        }
    }

    public bool HasFooter
    {
        get
        {
            ThreadAssert.IsUI();
            return _hasFooterTemplate && IsFooterVisible;
        }
    }

    /// <summary>
    /// Offset between a source index and an inner index; for example, with a header shown, source
    /// index 2 maps to inner index 3.
    /// </summary>
    private int HeadersCount => HasHeader ? 1 : 0;

    public object Header
    {
        get
        {
            ThreadAssert.IsUI();
            return _header;
        }
        set
        {
            ThreadAssert.IsUI();
            // This is reference equality on object, so assigning a different instance that is
            // equal by value still rebuilds the list.
            if (_header == value)
                return;

            _header = value;
            Reset();
        }
    }

    public object Footer
    {
        get
        {
            ThreadAssert.IsUI();
            return _footer;
        }
        set
        {
            ThreadAssert.IsUI();
            if (_footer == value)
                return;

            _footer = value;
            Reset();
        }
    }

    public IEnumerable OriginalCollection
    {
        get
        {
            ThreadAssert.IsUI();
            return _originalCollection;
        }
    }

    #region IList

    public IEnumerator GetEnumerator()
    {
        ThreadAssert.IsUI();
        return _internalCollection.GetEnumerator();
    }

    public void CopyTo(Array array, int index)
    {
        ThreadAssert.IsUI();
        ((IList) _internalCollection).CopyTo(array, index);
    }

    public int Count
    {
        get
        {
            ThreadAssert.IsUI();
            return _internalCollection.Count;
        }
    }

    public object SyncRoot
    {
        get
        {
            ThreadAssert.IsUI();
            return _syncRoot;
        }
    }

    public bool IsSynchronized
    {
        get
        {
            ThreadAssert.IsUI();
            return false;
        }
    }

    /// <summary>
    /// Every mutating IList member throws, because contents change only through Reset and through
    /// replayed source changes.
    /// </summary>
    public int Add(object value)
    {
        throw new InvalidOperationException("Collection is read-only");
    }

    public bool Contains(object value)
    {
        ThreadAssert.IsUI();
        return _internalCollection.Contains(value);
    }

    public void Clear()
    {
        throw new InvalidOperationException("Collection is read-only");
    }

    public int IndexOf(object value)
    {
        ThreadAssert.IsUI();
        return _internalCollection.IndexOf(value);
    }

    public void Insert(int index, object value)
    {
        throw new InvalidOperationException("Collection is read-only");
    }

    public void Remove(object value)
    {
        throw new InvalidOperationException("Collection is read-only");
    }

    public void RemoveAt(int index)
    {
        throw new InvalidOperationException("Collection is read-only");
    }

    public object this[int index]
    {
        get
        {
            ThreadAssert.IsUI();
            return _internalCollection[index];
        }
        set => throw new InvalidOperationException("Collection is read-only");
    }

    public bool IsReadOnly => true;

    public bool IsFixedSize => true;

    #endregion IList

    /// <summary>
    /// Handlers attach directly to the inner collection, so they also receive the notifications it
    /// raises while Reset rebuilds it.
    /// </summary>
    public event NotifyCollectionChangedEventHandler CollectionChanged
    {
        add
        {
            ThreadAssert.IsUI();
            _internalCollection.CollectionChanged += value;
        }
        remove
        {
            ThreadAssert.IsUI();
            _internalCollection.CollectionChanged -= value;
        }
    }

    private void OnItemsSourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
        ThreadAssert.IsUI();
        // A null argument, or an Add, Remove or Replace event without its item list, is logged at
        // Info with the action and the current stack trace, then again at Error; execution then
        // continues into the switch.
        if (e == null || (e.Action == NotifyCollectionChangedAction.Add && e.NewItems == null)
            || (e.Action == NotifyCollectionChangedAction.Remove && e.OldItems == null) || (e.Action ==
                NotifyCollectionChangedAction.Replace && e.OldItems == null))
        {
            _logger.Info("Invalid collection change detected!" +
                $" Details:\nAction: {e?.Action.ToStringOrNullValue("<NULL>")}\n" +
                $"StackTrace: {Environment.StackTrace}");
            _logger.Error("Invalid collection change detected!");
        }

        switch (e.Action)
        {
            case NotifyCollectionChangedAction.Add:
                // New items are inserted one after another from the shifted index; with a header,
                // three items added at source index 0 land at inner indices 1, 2 and 3.
                var index = e.NewStartingIndex + HeadersCount;
                foreach (var item in e.NewItems)
                {
                    _internalCollection.Insert(index, item);
                    index++;
                }

                break;
            case NotifyCollectionChangedAction.Remove:
                // The same inner index is removed once per old item, because each removal shifts
                // later items down; removing two items at source index 4 with a header calls
                // RemoveAt(5) twice.
                var removeIndex = e.OldStartingIndex + HeadersCount;
                for (var i = 0; i < e.OldItems.Count; i++)
                {
                    _internalCollection.RemoveAt(removeIndex);
                }

                break;
            case NotifyCollectionChangedAction.Reset:
                Reset();
                break;
            case NotifyCollectionChangedAction.Move:
                // Both indices get the same header offset, so the header never takes part in a
                // move.
                _internalCollection.Move(e.OldStartingIndex + HeadersCount,
                    e.NewStartingIndex + HeadersCount);
                break;
            case NotifyCollectionChangedAction.Replace:
                // Slots from the old starting index onward are overwritten in order with the new
                // items, so the inner count does not change.
                var replaceIndex = e.OldStartingIndex + HeadersCount;
                foreach (var item in e.NewItems)
                {
                    _internalCollection[replaceIndex] = item;
                    replaceIndex++;
                }

                break;
            default:
                throw new ArgumentOutOfRangeException(nameof(e.Action),
                    $"Only Add, Remove and Reset events are supported, actual: {e.Action}");
        }
    }

    /// <summary>
    /// Without a notifying source there is nothing to follow, and the adapter keeps the snapshot
    /// from its last Reset. Reset runs before subscribing, so the mirror picks up changes made to
    /// the source while inactive and later event indices line up.
    /// </summary>
    public void TryToActivate()
    {
        ThreadAssert.IsUI();
        if (OriginalCollectionAsNotifyCollectionChanged == null)
            return;

        if (_activated)
            return;

        Reset();
        _activated = true;
        OriginalCollectionAsNotifyCollectionChanged.CollectionChanged += OnItemsSourceCollectionChanged;
    }

    /// <summary>
    /// Unsubscribing is attempted regardless of the activated flag, and the inner list keeps its
    /// current contents until the next Reset.
    /// </summary>
    public void DeactivateIfNeeded()
    {
        ThreadAssert.IsUI();
        if (OriginalCollectionAsNotifyCollectionChanged != null)
            OriginalCollectionAsNotifyCollectionChanged.CollectionChanged -= OnItemsSourceCollectionChanged;

        _activated = false;
    }

    /// <summary>
    /// Full rebuild used at construction, on header, footer and visibility changes, on activation
    /// and on source Reset events; it enumerates the whole source each time.
    /// </summary>
    private void Reset()
    {
        _internalCollection.Clear();

        if (HasHeader)
            _internalCollection.Add(Header);

        _internalCollection.AddRange(OriginalCollection.Cast<object>());

        if (HasFooter)
            _internalCollection.Add(Footer);
    }
}
