/*
 * Keeps the source collection's items in a list ordered by a comparer and raises its own change
 * events as that order is kept. Source adds go in at the binary-search position and removes are
 * found by equality, each raising a single-item event; source resets rebuild the list. If sorting
 * property names are given, items are watched, and a change to one of those properties schedules a
 * full re-sort on the main-thread dispatcher, then a Reset event. Most members assert the main
 * thread, and every raised change also fires Changed and a Count property change.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using Core.Tools.Threading.Asserts;
using Core.Tools.Extensions;
using Core.Tools.Threading.Dispatcher;
using Mobile.Domain.Repositories.Collections.Sorting;

namespace Mobile.ViewModels.Instrumentation.Collections
{
    public sealed class SortedViewModelCollection<T> : ISortedViewModelCollection<T>, INotifyCollectionChanged
        where T : INotifyPropertyChanged
    {
        private readonly List<T> _items;
        private readonly IMainThreadDispatcher _mainThreadDispatcher;
        /// <summary>
        /// Names of the properties whose change triggers a re-sort. Null or empty means items are
        /// not watched at all.
        /// </summary>
        private readonly IEnumerable<string>? _sortingProperties;
        private readonly PropertyChangedEventArgs _countChangedArgs = new PropertyChangedEventArgs(nameof(Count));
        private readonly IViewModelCollection<T> _sourceCollection;
        /// <summary>
        /// May be null. SetComparerAndSort replaces it and sorts again at once.
        /// </summary>
        private IItemsComparer<T>? _comparer;

        public SortedViewModelCollection(
            IViewModelCollection<T> sourceCollection,
            IItemsComparer<T>? comparer,
            IEnumerable<string>? sortingProperties,
            IMainThreadDispatcher mainThreadDispatcher)
        {
            ThreadAssert.IsMain();

            _sourceCollection = sourceCollection;
            _comparer = comparer;
            _sortingProperties = sortingProperties;
            _mainThreadDispatcher = mainThreadDispatcher;
            _items = new List<T>(sourceCollection.Count);
            InitializeItems();

            if (_sourceCollection is INotifyCollectionChanged incc)
            {
                incc.CollectionChanged += OnCollectionChanged;
            }
        }

        public event NotifyCollectionChangedEventHandler? CollectionChanged;
        /// <summary>
        /// Fires after a whole source Add or Remove batch has been applied, and after any Reset
        /// event.
        /// </summary>
        public event Action? UpdateFinished;

        public IEnumerator<T> GetEnumerator()
        {
            ThreadAssert.IsMain();
            //we need strict typed enumerator, so don't remove generic type parameter
            return _items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            ThreadAssert.IsMain();

            return GetEnumerator();
        }

        public event Action? Changed;
        public event PropertyChangedEventHandler? PropertyChanged;

        /// <summary>
        /// With reset true, the list is rebuilt with a Reset event only when it differs from a
        /// fresh sort of the source, and no Moves are raised. Otherwise the list is re-sorted in
        /// place and a Move is raised for each position whose item changed. oldItems is updated
        /// each time to mirror what listeners have seen. Example: [A, B, C] sorting to [C, A, B]
        /// raises one Move of C from 2 to 0, after which positions 1 and 2 already match.
        /// </summary>
        public void Sort(bool reset = false)
        {
            ThreadAssert.IsMain();
            if (reset)
            {
                if (!IsOrderActual())
                {
                    Reset();
                }

                return;
            }

            var oldItems = _items.ToList();

            _items.Sort(_comparer);

            for (int i = 0; i < _items.Count; i++)
            {
                T current = _items[i];
                if (!Equals(current, oldItems[i]))
                {
                    int oldIndex = oldItems.FindIndex(item => Equals(item, current));
                    RaiseCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Move, current, i, oldIndex));
                    oldItems.RemoveAt(oldIndex);
                    oldItems.Insert(i, current);
                }
            }
        }

        public void SetComparerAndSort(IItemsComparer<T> newComparer)
        {
            _comparer = newComparer;
            Sort();
        }

        /// <summary>
        /// Raises a Reset without touching the list, so listeners read it again. UpdateFinished
        /// follows through RaiseCollectionChanged.
        /// </summary>
        public void Refresh()
        {
            ThreadAssert.IsMain();

            RaiseCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        /// <summary>
        /// Appends every source item and sorts. Callers that rebuild clear the list first.
        /// </summary>
        private void InitializeItems()
        {
            ThreadAssert.IsMain();

            _items.AddRange(_sourceCollection);
            SubscribeItemsToNotifyPropertyChanged();
            _items.Sort(_comparer);
        }

        private void SubscribeItemsToNotifyPropertyChanged()
        {
            if (_sortingProperties.IsNullOrEmpty())
            {
                return;
            }

            _items.ForEach(SubscribeToNotifyPropertyChanged);
        }
        
        /// <summary>
        /// Every subscribe and unsubscribe helper checks the same readonly sorting properties, so
        /// an item is unhooked under the same condition under which it was hooked.
        /// </summary>
        private void SubscribeToNotifyPropertyChanged(T item)
        {
            if (_sortingProperties.IsNullOrEmpty())
            {
                return;
            }

            item.PropertyChanged += OnItemPropertyChanged;
        }

        private void UnsubscribeItemsFromNotifyPropertyChanged()
        {
            if (_sortingProperties.IsNullOrEmpty())
            {
                return;
            }

            _items.ForEach(UnsubscribeFromNotifyPropertyChanged);
        }
        
        private void UnsubscribeFromNotifyPropertyChanged(T item)
        {
            if (_sortingProperties.IsNullOrEmpty())
            {
                return;
            }

            item.PropertyChanged -= OnItemPropertyChanged;
        }

        /// <summary>
        /// The re-sort runs through the dispatcher asynchronously. Each qualifying property change
        /// schedules its own full sort and one Reset, not a Move per item.
        /// </summary>
        private void OnItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (_sortingProperties == null)
            {
                return;
            }

            if (_sortingProperties.Contains(e.PropertyName))
            {
                _mainThreadDispatcher.ExecuteAsync(
                    () =>
                        {
                            _items.Sort(_comparer);
                            RaiseCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
                        },
                    nameof(SortedViewModelCollection<T>) + "." + nameof(OnItemPropertyChanged));
            }
        }

        /// <summary>
        /// Replace and Move from the source are rejected with ArgumentOutOfRangeException. For Add
        /// and Remove, each item raises its own event, then UpdateFinished fires once for the
        /// batch.
        /// </summary>
        private void OnCollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
        {
            ThreadAssert.IsMain();

            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    foreach (T newItem in e.NewItems!)
                    {
                        AddNewItem(newItem);
                    }

                    UpdateFinished?.Invoke();

                    break;
                case NotifyCollectionChangedAction.Remove:
                    foreach (T oldItem in e.OldItems!)
                    {
                        RemoveOldItem(oldItem);
                    }

                    UpdateFinished?.Invoke();

                    break;
                case NotifyCollectionChangedAction.Reset:
                    Reset();
                    break;

                default: throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Unhooks the current items before clearing, so replaced items keep no handler. Then it
        /// rebuilds from the source and raises one Reset, which also fires UpdateFinished.
        /// </summary>
        private void Reset()
        {
            UnsubscribeItemsFromNotifyPropertyChanged();
            _items.Clear();
            InitializeItems();

            RaiseCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        /// <summary>
        /// The Count property change is raised for every action, Move included, even though a Move
        /// leaves Count the same.
        /// </summary>
        private void RaiseCollectionChanged(NotifyCollectionChangedEventArgs args)
        {
            CollectionChanged?.Invoke(this, args);
            Changed.Raise();
            PropertyChanged.Raise(this, _countChangedArgs);
            if (args.Action == NotifyCollectionChangedAction.Reset)
            {
                UpdateFinished?.Invoke();
            }
        }

        /// <summary>
        /// The removed item is found by Equals, so the source must remove an item that this list
        /// holds.
        /// </summary>
        private void RemoveOldItem(T oldItem)
        {
            int oldItemIndex = _items.FindIndex(item => Equals(item, oldItem));

            _items.RemoveAt(oldItemIndex);
            UnsubscribeFromNotifyPropertyChanged(oldItem);
            RaiseCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, new[] { oldItem }, oldItemIndex));
        }

        /// <summary>
        /// BinarySearch returns the bitwise complement of the insertion point for a missing value,
        /// and ~index turns it back. If an equal item is found, its index places the new item
        /// before it. Example: keys [1, 3, 5] with a new 4 give -3, so the item is inserted at 2.
        /// </summary>
        private void AddNewItem(T newItem)
        {
            int index = _items.BinarySearch(newItem, _comparer);
            int insertIndex = index >= 0 ? index : ~index;
            _items.Insert(insertIndex, newItem);
            SubscribeToNotifyPropertyChanged(newItem);
            RaiseCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, new[] { newItem }, insertIndex));
        }

        /// <summary>
        /// Compares the list element by element with a freshly sorted copy of the source, using
        /// default equality.
        /// </summary>
        private bool IsOrderActual()
        {
            var sortedItems = _sourceCollection.ToList();
            sortedItems.Sort(_comparer);
            return _items.SequenceEqual(sortedItems);
        }

        /// <summary>
        /// Unhooks the source and each item, then disposes the source collection as well.
        /// </summary>
        public void Dispose()
        {
            ThreadAssert.IsMain();

            if (_sourceCollection is INotifyCollectionChanged incc)
            {
                incc.CollectionChanged -= OnCollectionChanged;
            }
            
            _items.ForEach(UnsubscribeFromNotifyPropertyChanged);
            _sourceCollection.Dispose();
        }

        /// <summary>
        /// Non-generic views of the list, used for CopyTo and SyncRoot.
        /// </summary>
        private IList ItemsAsList => _items;
        private ICollection ItemsAsCollection => _items;
        public int Count => _items.Count;

        public void CopyTo(Array array, int index)
        {
            ThreadAssert.IsMain();

            ItemsAsList.CopyTo(array, index);
        }

        public object SyncRoot => ItemsAsCollection.SyncRoot;
        public bool IsSynchronized => false;
    }
}
