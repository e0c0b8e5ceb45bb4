/*
 * Shows a tree of items as one flat, read-only list. Entries that implement IExpandableGroup<T>
 * hold child items, and each expanded group is followed directly by its visible descendants. The
 * flat list lives in an internal observable collection, and its change events are raised again
 * with this adapter as sender. Three sources feed it: the source collection, the Items of expanded
 * groups, and each group's IsExpandedChanged, and each change becomes inserts and removes on the
 * flat list. A dictionary records each group's parent and flat entry count, and count deltas climb
 * the parent chain to a private root object that stands for the top level.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using Core.Tools.Extensions;
using Core.Tools.Application.Instrumentation.Log;
using Mobile.Domain.TestInstrumentation;

namespace Mobile.ViewModels.Instrumentation.Collections
{
    public class ExpandableCollectionAdapter<T> : MemoryTrackingObject, IExtendedExpandableCollectionAdapter
    {
        /// <summary>
        /// Keyed by group object, with the root object included. A group gets an entry when it is
        /// inserted into the flat list, whether expanded or not, and loses it when it is removed.
        /// </summary>
        private readonly Dictionary<object, GroupInfo> _groupInfos;
        private readonly DeferrableObservableCollection<object> _internalCollection;
        /// <summary>
        /// Info for the top level. Its ParentGroup is null, which ends every upward count walk, and
        /// its InternalItemsCount tracks how many flat entries sit under the top level.
        /// </summary>
        private readonly GroupInfo _rootGroupInfo;
        /// <summary>
        /// A fresh object is used as the root key, so it cannot collide with any item taken from
        /// the source.
        /// </summary>
        private readonly object _rootGroupObject;

        private static readonly ILogger _logger = LoggerFactory.GetClassLogger("ExpandableCollectionAdapter");

        private class GroupInfo
        {
            public object ParentGroup { get; }
            public object Group { get; }
            /// <summary>
            /// Number of flat entries shown beneath this group at all depths. It is 0 for a newly
            /// inserted collapsed group and returns to 0 when the group collapses.
            /// </summary>
            public int InternalItemsCount { get; set; }

            public GroupInfo(object parentGroup, object group)
            {
                ParentGroup = parentGroup;
                Group = group;
            }
        }
        
        /// <summary>
        /// The internal change handler is hooked before Reset fills the list. The source's change
        /// events go to OnGroupItemsChanged, which recognises the source as sender and maps it to
        /// the root.
        /// </summary>
        public ExpandableCollectionAdapter(IEnumerable originalCollection)
        {
            if (originalCollection == null)
            {
                _logger.DevError($"{nameof(originalCollection)} is null");
                throw new ArgumentNullException(nameof(originalCollection));
            }

            OriginalCollection = originalCollection;

            _groupInfos = new Dictionary<object, GroupInfo>();
            _internalCollection = new DeferrableObservableCollection<object>();
            SyncRoot = new object();
            _rootGroupObject = new object();
            _rootGroupInfo = new GroupInfo(null, _rootGroupObject);
            _groupInfos.Add(_rootGroupObject, _rootGroupInfo);

            _internalCollection.CollectionChanged += OnInternalCollectionChanged;
            if (OriginalCollectionAsNotifyCollectionChanged != null)
            {
                OriginalCollectionAsNotifyCollectionChanged.CollectionChanged += OnGroupItemsChanged;
            }

            Reset();
        }

        private INotifyCollectionChanged OriginalCollectionAsNotifyCollectionChanged => OriginalCollection as INotifyCollectionChanged;

        public IEnumerable OriginalCollection { get; }

        public IEnumerator GetEnumerator()
        {
            return _internalCollection.GetEnumerator();
        }

        public void CopyTo(Array array, int index)
        {
            ((ICollection)_internalCollection).CopyTo(array, index);
        }

        public int Count => _internalCollection.Count;

        public object SyncRoot { get; }

        public bool IsSynchronized => false;

        /// <summary>
        /// Every mutating member throws. The flat list changes only in response to source, group
        /// item and expansion events.
        /// </summary>
        public int Add(object value)
        {
            throw new InvalidOperationException("Collection is read-only");
        }

        public bool Contains(object value)
        {
            return _internalCollection.Contains(value);
        }

        public void Clear()
        {
            throw new InvalidOperationException("Collection is read-only");
        }

        public int IndexOf(object value)
        {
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
            get { return _internalCollection[index]; }
            set { throw new InvalidOperationException("Collection is read-only"); }
        }

        public bool IsReadOnly => true;
        public bool IsFixedSize => true;

        public event NotifyCollectionChangedEventHandler? CollectionChanged;

        /// <summary>
        /// Keeps the internal collection hidden: listeners always see the adapter as sender.
        /// </summary>
        private void OnInternalCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            CollectionChanged?.Invoke(this, e);
        }

        /// <summary>
        /// Rebuilds from the top level starting at index 0. InsertGroupItems returns the index
        /// after the last inserted entry, which from a start of 0 is also the total flat count
        /// stored on the root.
        /// </summary>
        private void Reset()
        {
            _internalCollection.Clear();
            _rootGroupInfo.InternalItemsCount = InsertGroupItems(0, _rootGroupObject, OriginalCollection);
        }

        /// <summary>
        /// Expanding inserts the group's items right after the group's own flat position and starts
        /// watching its Items. Collapsing removes every flat entry beneath it and stops watching.
        /// The delta then goes to this group and all its ancestors. For example, expanding a group
        /// with 2 plain items inside an expanded parent adds 2 to the group, the parent and the
        /// root.
        /// </summary>
        private void OnGroupIsExpandedChanged(IExpandableGroup<T> group)
        {
            int indexOfExpandedGroup = _internalCollection.IndexOf(group);
            int indexOfFirstGroupItem = indexOfExpandedGroup + 1;

            using (_internalCollection.DeferRaiseNotification())
            {
                if (group.IsExpanded)
                {
                    int lastInsertedItemIndex = InsertGroupItems(indexOfFirstGroupItem, group, group.Items);
                    SubscribeToGroupItemsChanged(group);

                    //increment internal items count for group and all parent groups
                    int insertedItemsCount = lastInsertedItemIndex - indexOfFirstGroupItem;
                    IncrementOrDecrementInternalGroupItemsCountRecursively(group, insertedItemsCount);
                }
                else
                {
                    int removedItemCount = RemoveAllInternalGroupItems(group, indexOfFirstGroupItem);
                    UnsubscribeFromGroupItemsChanged(group);

                    //decrement internal items count for group and all parent groups
                    IncrementOrDecrementInternalGroupItemsCountRecursively(group, -removedItemCount);
                }
            }
        }

        /// <summary>
        /// Only Items that raise change events are followed. Other Items are read only when the
        /// group is inserted expanded or expands.
        /// </summary>
        private void SubscribeToGroupItemsChanged(IExpandableGroup<T> expandableGroup)
        {
            if (expandableGroup.Items is INotifyCollectionChanged incc)
            {
                incc.CollectionChanged += OnGroupItemsChanged;
            }
        }

        private void UnsubscribeFromGroupItemsChanged(IExpandableGroup<T> expandableGroup)
        {
            if (expandableGroup.Items is INotifyCollectionChanged incc)
            {
                incc.CollectionChanged -= OnGroupItemsChanged;
            }
        }

        /// <summary>
        /// Handles two kinds of sender. If the sender equals OriginalCollection, it maps to index
        /// -1 and the root object, so its items start at flat index 0. Otherwise it is an expanded
        /// group's Items, found by scanning the flat list. The event's indexes count positions
        /// within the sender's own items, so each is turned into a flat index before use.
        /// </summary>
        private void OnGroupItemsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            int indexOfExpandedGroup = GetInternalGroupIndexByItsItems(sender);
            int indexOfFirstGroupItem = indexOfExpandedGroup + 1;
            object expandedGroup = indexOfExpandedGroup < 0 ? _rootGroupObject : (IExpandableGroup<T>)_internalCollection[indexOfExpandedGroup];

            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                {
                    // Each inserted item may bring an expanded subtree, so the running index ends
                    // after the last subtree. Its distance from the start is the full flat count
                    // added.
                    int indexForInsert = GetInternalIndexForGroupItem(indexOfFirstGroupItem, e.NewStartingIndex);
                    int lastInsertedItemIndex = indexForInsert;
                    foreach (object item in e.NewItems)
                    {
                        lastInsertedItemIndex = InsertInternalItem(lastInsertedItemIndex, expandedGroup, item);
                    }

                    int insertedItemsCount = lastInsertedItemIndex - indexForInsert;
                    IncrementOrDecrementInternalGroupItemsCountRecursively(expandedGroup, insertedItemsCount);
                    break;
                }
                case NotifyCollectionChangedAction.Remove:
                {
                    int indexForRemoval = GetInternalIndexForGroupItem(indexOfFirstGroupItem, e.OldStartingIndex);
                    int totalRemovedItemsCount = 0;
                    // Each removal shifts the next entry down to the same index, so
                    // indexForRemoval stays fixed. RemovedInternalItem counts the entry plus its
                    // expanded subtree.
                    for (int i = 0; i < e.OldItems.Count; i++)
                    {
                        totalRemovedItemsCount += RemovedInternalItem(indexForRemoval, _internalCollection[indexForRemoval]);
                    }

                    IncrementOrDecrementInternalGroupItemsCountRecursively(expandedGroup, -totalRemovedItemsCount);
                    break;
                }
                case NotifyCollectionChangedAction.Replace:
                {
                    if (e.OldItems.Count > 1)
                    {
                        throw new NotSupportedException($"Only replace of one element at a time is supported, but was {e.OldItems.Count} items replaced");
                    }

                    int indexForReplacement = GetInternalIndexForGroupItem(indexOfFirstGroupItem, e.OldStartingIndex);
                    object oldItem = e.OldItems[0];
                    object newItem = e.NewItems[0];

                    //replace is implemented as remove + insert to avoid unnecessary notifications in case if one of the item is group
                    int removedItemCount = RemovedInternalItem(indexForReplacement, oldItem);
                    // Example: replacing an expanded group that holds 3 flat entries with a plain
                    // item gives removedItemCount 4 and a difference of 1, so the owning group and
                    // its ancestors change by -3.
                    int insertedAndRemovedItemCountDiff = InsertInternalItem(indexForReplacement, expandedGroup, newItem) - indexForReplacement;
                    IncrementOrDecrementInternalGroupItemsCountRecursively(expandedGroup, insertedAndRemovedItemCountDiff - removedItemCount);
                    break;
                }
                case NotifyCollectionChangedAction.Reset:
                {
                    // DELETE ALL ITEMS AND INSERT FROM EnumerableOfT
                    int removedItemCount = RemoveAllInternalGroupItems(expandedGroup, indexOfFirstGroupItem);
                    // The root's items are read again from OriginalCollection, and a group's from
                    // its Items. When the root resets, indexOfFirstGroupItem is 0.
                    IEnumerable enumerableOfItems = expandedGroup is IExpandableGroup<T> egroup ? egroup.Items : OriginalCollection;

                    int indexToInsert = InsertGroupItems(indexOfFirstGroupItem, expandedGroup, enumerableOfItems);
                    int lastInsertedItemIndex = indexToInsert;

                    int insertedItemCount = lastInsertedItemIndex - indexOfFirstGroupItem;
                    IncrementOrDecrementInternalGroupItemsCountRecursively(expandedGroup, insertedItemCount - removedItemCount);

                    break;
                }
                case NotifyCollectionChangedAction.Move:
                {
                    if (e.OldItems.Count > 1)
                    {
                        throw new NotSupportedException($"Only move of one element at a time is supported, but was {e.OldItems.Count} items moved");
                    }

                    object movedItem = e.OldItems[0];

                    // The moved entry carries its expanded subtree along, and source indexes are
                    // turned into flat indexes within the owning group.
                    int oldInternalIndex = GetInternalIndexForGroupItem(indexOfFirstGroupItem, e.OldStartingIndex);
                    // Example: a group with 2 flat entries beneath it moves as a block of 3, and a
                    // plain item as a block of 1.
                    int movedEntriesCount = 1 + (movedItem is IExpandableGroup<T> movedGroup ? _groupInfos[movedGroup].InternalItemsCount : 0);
                    List<object> movedEntries = new List<object>();
                    for (int i = 0; i < movedEntriesCount; i++)
                    {
                        movedEntries.Add(_internalCollection[oldInternalIndex]);
                        _internalCollection.RemoveAt(oldInternalIndex);
                    }

                    // This is computed after the block has been lifted out, which matches the
                    // source's order after the move. Moving from 0 to 2 in [A, B, C] places the
                    // block after B and C. Entries are moved one by one with RemoveAt and Insert,
                    // so listeners see separate removes and inserts. No counts change because the
                    // block stays inside the same group.
                    int newInternalIndex = GetInternalIndexForGroupItem(indexOfFirstGroupItem, e.NewStartingIndex);
                    for (int i = 0; i < movedEntries.Count; i++)
                    {
                        _internalCollection.Insert(newInternalIndex + i, movedEntries[i]);
                    }
                    break;
                }
                default:
                    throw new ArgumentOutOfRangeException(nameof(e.Action), $"Only Add, Remove, Replace and Reset actions are supported. Was: '{e.Action}'");
            }
        }
        
        /// <summary>
        /// Walks the group's direct children in flat order and skips each child group's flat
        /// subtree. Example: items start at 5, the index is 2, and the entry at 5 is a group with 3
        /// entries beneath it. The first step lands on 9 and the second on 10, which is returned.
        /// An index equal to the child count gives the position after the last child.
        /// </summary>
        private int GetInternalIndexForGroupItem(int indexOfFirstGroupItem, int index)
        {
            int currentIndex = indexOfFirstGroupItem;

            for (int i = 0; i < index; i++)
            {
                object item = _internalCollection[currentIndex++];
                if (item is IExpandableGroup<T> itemAsGroup)
                {
                    GroupInfo info = _groupInfos[itemAsGroup];
                    currentIndex += info.InternalItemsCount;
                }
            }

            return currentIndex;
        }

        /// <summary>
        /// Returns the flat index after everything this call inserted. A new group's own count is
        /// set directly here, while the caller adds the whole span to the owning group and its
        /// ancestors.
        /// </summary>
        private int InsertInternalItem(int insertAt, object parentGroup, object newItem)
        {
            _internalCollection.Insert(insertAt, newItem);
            insertAt++;

            if (!(newItem is IExpandableGroup<T> group))
            {
                return insertAt;
            }

            group.IsExpandedChanged += OnGroupIsExpandedChanged;
            GroupInfo info = new GroupInfo(parentGroup, group);
            _groupInfos.Add(group, info);

            // A collapsed group contributes only itself, keeps a count of 0, and its Items are not
            // watched until it expands.
            if (!group.IsExpanded)
            {
                return insertAt;
            }
            
            SubscribeToGroupItemsChanged(group);

            int indexOfExpandedGroup = insertAt;
            insertAt = InsertGroupItems(insertAt, group, group.Items);
            
            int totalInsertedItemCount = insertAt - indexOfExpandedGroup;
            info.InternalItemsCount = totalInsertedItemCount;

            return insertAt;
        }

        /// <summary>
        /// Callers subtract their start index from the returned index to get the number of flat
        /// entries added.
        /// </summary>
        private int InsertGroupItems(int insertAt, object group, IEnumerable items)
        {
            foreach (object groupItem in items)
            {
                insertAt = InsertInternalItem(insertAt, group, groupItem);
            }

            return insertAt;
        }

        /// <summary>
        /// For a group, this also unhooks both events, removes its expanded subtree starting at the
        /// same index, and drops its dictionary entry. It returns the number of entries removed,
        /// the item included: for example 4 for an expanded group with 3 beneath it. Ancestor
        /// counts are left to the caller.
        /// </summary>
        private int RemovedInternalItem(int removeAt, object removedItem)
        {
            _internalCollection.RemoveAt(removeAt);

            if (!(removedItem is IExpandableGroup<T> group))
            {
                return 1;
            }

            group.IsExpandedChanged -= OnGroupIsExpandedChanged;

            int removedItemCount = 0;
            if (group.IsExpanded)
            {
                removedItemCount = RemoveAllInternalGroupItems(group, removeAt);
            }

            UnsubscribeFromGroupItemsChanged(group);
            _groupInfos.Remove(group);

            return removedItemCount + 1;
        }

        /// <summary>
        /// Removes the flat entries that follow a group, at removeAt, until its recorded count is
        /// reached. Nested removals do not change this group's count, so the loop limit stays
        /// fixed, and each nested group contributes its own entries plus one. Callers subtract the
        /// returned count from the group and its ancestors, which leaves the group at 0 on
        /// collapse.
        /// </summary>
        private int RemoveAllInternalGroupItems(object expandableGroup, int removeAt)
        {
            GroupInfo groupInfo = _groupInfos[expandableGroup];
            int removedCount = 0;
            while (removedCount < groupInfo.InternalItemsCount)
            {
                if (removeAt < _internalCollection.Count)
                {
                    removedCount += RemovedInternalItem(removeAt, _internalCollection[removeAt]);
                }
                else
                {
                    _logger.Warn($"CTXM-16180 Index {removeAt} out of range in {nameof(RemoveAllInternalGroupItems)}. Collection count: {_internalCollection.Count}");
                    break;
                }
            }

            return groupInfo.InternalItemsCount;
        }
        
        /// <summary>
        /// Adds the delta to the given group and to each ancestor up to the root, whose ParentGroup
        /// is null. Removals pass a negative delta.
        /// </summary>
        private void IncrementOrDecrementInternalGroupItemsCountRecursively(object group, int increment)
        {
            while (group != null)
            {
                GroupInfo info = _groupInfos[group];
                info.InternalItemsCount += increment;
                group = info.ParentGroup;
            }
        }
        
        /// <summary>
        /// Finds the flat index of the group whose Items is the sender by scanning the list. The
        /// value -1 stands for the source itself, which callers treat as the root. A group that is
        /// not found also returns -1, after a warning is logged.
        /// </summary>
        private int GetInternalGroupIndexByItsItems(object items)
        {
            if (Equals(items, OriginalCollection))
            {
                return -1;
            }
            
            int index = 0;
            foreach (object item in _internalCollection)
            {
                if (item is IExpandableGroup<T> itemAsGroup && Equals(itemAsGroup.Items, items))
                {
                    return index;
                }
                
                index++;

                if (index >= _internalCollection.Count)
                {
                    break;
                }
            }
            
            _logger.Warn($"CTXM-16180 Item {items} not found in {nameof(GetInternalGroupIndexByItsItems)}. Collection count: {_internalCollection.Count}");
            return -1;
        }

        /// <summary>
        /// Unhooks the expansion and item handlers of every registered group and detaches from the
        /// source. Then it disposes the source when the source is disposable.
        /// </summary>
        public void Dispose()
        {
            foreach (GroupInfo groupInfo in _groupInfos.Values.ToArray())
            {
                if (groupInfo.Group is IExpandableGroup<T> group)
                {
                    group.IsExpandedChanged -= OnGroupIsExpandedChanged;
                    UnsubscribeFromGroupItemsChanged(group);
                }
            }

            if (OriginalCollectionAsNotifyCollectionChanged != null)
            {
                OriginalCollectionAsNotifyCollectionChanged.CollectionChanged -= OnGroupItemsChanged;
            }

            OriginalCollection.DisposeIfDisposable();
        }
    }
}
