/*
 * Mirrors a source adapter into a read-only array that the UI binds to. The constructor takes a
 * first snapshot under a lock on the source and then subscribes. After that, each source change
 * takes a new snapshot on the notifying thread and swaps it in, through the dispatcher when one is
 * given. Each read uses whichever array was last swapped in, and every mutator throws.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Linq;
using Core.Tools.Threading.Dispatcher;

namespace Mobile.ViewModels.Instrumentation.Collections
{
    /// <summary>
    /// A UI-thread copy of an expandable adapter. When the adapter changes, its flat list is copied
    /// on the notifying thread and the copy replaces the items on the UI thread, followed by a
    /// Reset. Without a dispatcher the copy is applied at once. Disposing it disposes the adapter.
    /// </summary>
    public class UIThreadExpandableCollectionAdapter : IExpandableCollectionAdapter
    {
        private readonly IUIThreadDispatcher _uiThreadDispatcher;
        private readonly IExpandableCollectionAdapter _source;
        /// <summary>
        /// The array is replaced as a whole and never changed in place, so an enumerator over an
        /// old array stays valid after a change.
        /// </summary>
        private object[] _items;
        private bool _isDisposed;

        public UIThreadExpandableCollectionAdapter(IUIThreadDispatcher uiThreadDispatcher, IExpandableCollectionAdapter source)
        {
            _uiThreadDispatcher = uiThreadDispatcher;
            _source = source;
            // The snapshot is taken before subscribing, so Count and the indexer work from
            // construction on.
            _items = Snapshot();
            _source.CollectionChanged += OnSourceCollectionChanged;
        }

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        public int Count => _items.Length;

        public object SyncRoot => this;

        public bool IsSynchronized => false;

        public bool IsReadOnly => true;

        public bool IsFixedSize => true;

        public object this[int index]
        {
            get => _items[index];
            set => throw new InvalidOperationException("Collection is read-only");
        }

        public IEnumerator GetEnumerator() => _items.GetEnumerator();

        public void CopyTo(Array array, int index) => _items.CopyTo(array, index);

        public bool Contains(object value) => Array.IndexOf(_items, value) >= 0;

        public int IndexOf(object value) => Array.IndexOf(_items, value);

        public int Add(object value) => throw new InvalidOperationException("Collection is read-only");

        public void Clear() => throw new InvalidOperationException("Collection is read-only");

        public void Insert(int index, object value) => throw new InvalidOperationException("Collection is read-only");

        public void Remove(object value) => throw new InvalidOperationException("Collection is read-only");

        public void RemoveAt(int index) => throw new InvalidOperationException("Collection is read-only");

        public void Dispose()
        {
            if (_isDisposed)
            {
                return;
            }

            // The flag is set first, so a repeated Dispose returns early and any applies still
            // queued are dropped.
            _isDisposed = true;
            _source.CollectionChanged -= OnSourceCollectionChanged;
            _source.Dispose();
        }

        private object[] Snapshot()
        {
            // This locks the source object itself, so the copy is consistent only with writers
            // that lock the same object.
            lock (_source)
            {
                return _source.Cast<object>().ToArray();
            }
        }

        private void OnSourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // The copy is taken now, on the notifying thread. The UI thread then applies the state
            // as of this change, not whatever the source holds by the time the dispatch runs.
            var snapshot = Snapshot();
            if (_uiThreadDispatcher == null)
            {
                Apply(snapshot);
                return;
            }

            _uiThreadDispatcher.ExecuteAsync(() => Apply(snapshot), $"{nameof(UIThreadExpandableCollectionAdapter)}.{nameof(OnSourceCollectionChanged)}");
        }

        private void Apply(object[] snapshot)
        {
            // A dispatched apply can run after Dispose; this check drops it, so a disposed adapter
            // raises no Reset.
            if (_isDisposed)
            {
                return;
            }

            _items = snapshot;
            // The event is a Reset rather than a granular change because the whole array was
            // swapped.
            CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }
    }
}
