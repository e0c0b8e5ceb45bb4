using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using Core.Tools.Threading.Dispatcher;

namespace Mobile.ViewModels.Instrumentation.Collections
{
    /// <summary>
    /// A copy of a source collection for the UI thread. When the source raises CollectionChanged,
    /// its items are copied on the notifying thread and the copy replaces the items on the UI
    /// thread, in the order the changes happened, followed by a Reset. Without a dispatcher the
    /// copy is applied at once.
    /// </summary>
    public class UIThreadCollection<T> : IUIThreadCollection<T>
    {
        private readonly IUIThreadDispatcher _uiThreadDispatcher;
        private readonly IEnumerable<T> _source;
        private readonly INotifyCollectionChanged _notifyingSource;
        private IReadOnlyList<T> _items;
        private bool _isDisposed;

        public UIThreadCollection(IUIThreadDispatcher uiThreadDispatcher, IEnumerable<T> source)
        {
            _uiThreadDispatcher = uiThreadDispatcher;
            _source = source ?? Array.Empty<T>();
            _items = Snapshot();
            _notifyingSource = _source as INotifyCollectionChanged;
            if (_notifyingSource != null)
            {
                _notifyingSource.CollectionChanged += OnSourceCollectionChanged;
            }
        }

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        public event Action UpdateFinished;

        public int Count => _items.Count;

        public T this[int index] => _items[index];

        public IEnumerator<T> GetEnumerator() => _items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        public void Dispose()
        {
            if (_isDisposed)
            {
                return;
            }

            _isDisposed = true;
            if (_notifyingSource != null)
            {
                _notifyingSource.CollectionChanged -= OnSourceCollectionChanged;
            }
        }

        private T[] Snapshot()
        {
            lock (_source)
            {
                return _source.ToArray();
            }
        }

        private void OnSourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            var snapshot = Snapshot();
            if (_uiThreadDispatcher == null)
            {
                Apply(snapshot);
                return;
            }

            _uiThreadDispatcher.ExecuteAsync(() => Apply(snapshot), $"{nameof(UIThreadCollection<T>)}.{nameof(OnSourceCollectionChanged)}");
        }

        private void Apply(T[] snapshot)
        {
            if (_isDisposed)
            {
                return;
            }

            _items = snapshot;
            CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            UpdateFinished?.Invoke();
        }
    }
}
