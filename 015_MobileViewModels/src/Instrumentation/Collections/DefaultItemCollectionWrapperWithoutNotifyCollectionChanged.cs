/*
 * Exposes a view-model collection so that it never looks empty: while the wrapped collection has
 * no items, enumeration, Count and CopyTo present one default item instead. Changes of the wrapped
 * collection raise PropertyChanged for Count, and subscriptions to Changed go straight to the
 * wrapped collection. Disposing the wrapper also disposes the wrapped collection, so the wrapper
 * owns it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using Core.Tools.Extensions;
using Core.Tools.Threading.Asserts;
using Mobile.Domain.Repositories.Collections;
using Mobile.Domain.Repositories.Collections.Sorting;

namespace Mobile.ViewModels.Instrumentation.Collections
{
    public abstract class DefaultItemCollectionWrapperWithoutNotifyCollectionChanged<T>
        : IDefaultItemCollectionWrapper<T>
    {
        private static readonly PropertyChangedEventArgs _countChangedArgs =
            new PropertyChangedEventArgs(nameof(Count));

        private readonly List<T> _defaultCollection;
        private readonly IViewModelCollection<T> _originalCollection;

        protected DefaultItemCollectionWrapperWithoutNotifyCollectionChanged(IViewModelCollection<T> originalCollection, T defaultItem)
        {
            ThreadAssert.IsMain();

            _originalCollection = originalCollection;
            // One-element list used in place of the real items while the wrapped collection is
            // empty.
            _defaultCollection = new List<T> { defaultItem };
            _originalCollection.Changed += OnOriginalCollectionChanged;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public IEnumerator<T> GetEnumerator()
        {
            if (_originalCollection.Count == 0)
                return _defaultCollection.GetEnumerator();

            return _originalCollection.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// For example, 0 real items gives 1 and 5 real items gives 5, matching what GetEnumerator
        /// yields.
        /// </summary>
        public int Count => _originalCollection.Count == 0 ? 1 : _originalCollection.Count;

        /// <summary>
        /// Handlers are added to the wrapped collection itself, so they fire on each of its
        /// changes, including those that switch between the default item and real content.
        /// </summary>
        public event Action Changed
        {
            add => _originalCollection.Changed += value;
            remove => _originalCollection.Changed -= value;
        }

        private void OnOriginalCollectionChanged()
        {
            PropertyChanged.Raise(this, _countChangedArgs);
        }

        public virtual void Dispose()
        {
            _originalCollection.Changed -= OnOriginalCollectionChanged;
            
            _originalCollection.Dispose();
        }

        void ICollection.CopyTo(Array array, int index)
        {
            // Copies from the same source that GetEnumerator would use, so the copied array always
            // holds at least one element.
            if (_originalCollection.Count > 0)
                _originalCollection.CopyTo(array, index);
            else
                ((ICollection)_defaultCollection).CopyTo(array, index);

        }
        
        object ICollection.SyncRoot { get; }

        bool ICollection.IsSynchronized => false;
    }
}
