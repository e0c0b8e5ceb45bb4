/*
 * Observable collection that can hold back collection change notifications during bulk edits and
 * replace them with one Reset. DeferRaiseNotification sets a flag that makes OnCollectionChanged
 * drop events. Disposing the returned handle clears the flag and raises Count, indexer and Reset
 * notifications. The range methods open such a scope on their own for more than 500 items or when
 * asked to, and otherwise notify per item.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using Core.Tools.Collections;
using Core.Tools.Disposables;

namespace Mobile.ViewModels.Instrumentation.Collections
{
    public class DeferrableObservableCollection<T> : ObservableEnumerableCollection<T>
    {
        /// <summary>
        /// Item count above which Auto mode defers: 501 items are added under one Reset, while 500
        /// items raise one event each.
        /// </summary>
        private const int DeferLevel = 500;
        private bool _collectionChangedDeferred;
        private static readonly VoidDisposable _voidDisposable = new VoidDisposable();

        public DeferrableObservableCollection(List<T> list) : base(list)
        {
        }

        public DeferrableObservableCollection(IEnumerable<T> collection) : base(collection)
        {
        }

        public DeferrableObservableCollection()
        {
        }

        public IDisposable DeferRaiseNotification()
        {
            // Nested calls get a handle that does nothing, so only disposing the outermost handle
            // ends the scope and raises the Reset.
            if (_collectionChangedDeferred)
                return _voidDisposable;

            _collectionChangedDeferred = true;
            return new RelayDisposable(DeferExit);
        }

        private void DeferExit()
        {
            _collectionChangedDeferred = false;
            // After the scope, listeners get one summary: Count, the indexer and a Reset telling
            // them to reread the whole collection.
            OnPropertyChanged(new PropertyChangedEventArgs(nameof(Count)));
            OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            if (!_collectionChangedDeferred)
                base.OnCollectionChanged(e);
        }

        public void AddRange(IEnumerable<T> items, DeferMode deferMode = DeferMode.Auto)
        {
            AddRangeWithAction(items, null, deferMode);
        }

        private void AddRangeWithAction(IEnumerable<T> items, Action beforeAddingAction = null,
            DeferMode deferMode = DeferMode.Auto)
        {
            // Materialises a lazy sequence once, so its count can be checked and it is not
            // enumerated twice.
            var itemsAsList = items as IList<T> ?? items.ToList();

            // On defers at any size, Off never defers, and Auto defers only above DeferLevel.
            if ((itemsAsList.Count > DeferLevel || deferMode == DeferMode.On) && deferMode != DeferMode.Off)
            {
                using (DeferRaiseNotification())
                {
                    beforeAddingAction?.Invoke();
                    AddRangeInternal(itemsAsList);
                }
            }
            else
            {
                beforeAddingAction?.Invoke();
                AddRangeInternal(itemsAsList);
            }
        }

        public void ReplaceRange(IEnumerable<T> newItems, DeferMode deferMode = DeferMode.Auto)
        {
            // Clear runs as the before-action, so under deferral it is folded into the same Reset
            // as the additions; without deferral, listeners see the clear and then each addition.
            AddRangeWithAction(newItems, Clear, deferMode);
        }

        public void RemoveRange(IEnumerable<T> items, DeferMode deferMode = DeferMode.Auto)
        {
            var itemsAsList = items as IList<T> ?? items.ToList();

            if ((itemsAsList.Count > DeferLevel || deferMode == DeferMode.On) && deferMode != DeferMode.Off)
            {
                using (DeferRaiseNotification())
                {
                    RemoveRangeInternal(itemsAsList);
                }
            }
            else
            {
                RemoveRangeInternal(itemsAsList);
            }
        }

        private void RemoveRangeInternal(IEnumerable<T> items)
        {
            // Calls Remove once per listed entry, in list order.
            foreach (var item in items)
            {
                Remove(item);
            }
        }

        private void AddRangeInternal(IEnumerable<T> items)
        {
            foreach (var item in items)
            {
                Add(item);
            }
        }

        /// <summary>
        /// Suppresses collection notifications like DeferRaiseNotification, but disposing the
        /// handle only clears the flag and raises no Reset. It also ends any deferral scope that
        /// was already open, since both share the same flag.
        /// </summary>
        public IDisposable DontRaiseCollectionChanged()
        {
            _collectionChangedDeferred = true;

            return new RelayDisposable(() => { _collectionChangedDeferred = false; });
        }
        
        /// <summary>
        /// Handle given to nested deferral requests; disposing it has no effect.
        /// </summary>
        private sealed class VoidDisposable : IDisposable
        {
            public void Dispose()
            {
            }
        }
    }
}
