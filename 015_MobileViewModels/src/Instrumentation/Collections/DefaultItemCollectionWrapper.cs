/*
 * Adds standard collection change notifications to the default-item wrapper. Every change
 * signalled by the wrapped collection, whatever its action, is re-raised as a single Reset with
 * this wrapper as sender. Reset suits this wrapper because the visible content can switch between
 * the default item and the real items.
 */
using Core.Tools.Extensions;
using Core.Tools.Threading.Asserts;
using Mobile.Domain.Repositories.Collections.Sorting;

namespace Mobile.ViewModels.Instrumentation.Collections
{
    public class DefaultItemCollectionWrapper<T> : DefaultItemCollectionWrapperWithoutNotifyCollectionChanged<T>, System.Collections.Specialized.INotifyCollectionChanged
    {
        private readonly System.Collections.Specialized.INotifyCollectionChanged _originalCollectionWithNotifyCollectionChanged;
            
        public DefaultItemCollectionWrapper(IViewModelCollection<T> originalCollection, T defaultItem)
            : base(originalCollection, defaultItem)
        {
            // The cast requires the wrapped collection to also implement INotifyCollectionChanged;
            // otherwise construction throws InvalidCastException.
            _originalCollectionWithNotifyCollectionChanged = (System.Collections.Specialized.INotifyCollectionChanged)originalCollection;
            _originalCollectionWithNotifyCollectionChanged.CollectionChanged += OriginalCollectionChanged;
        }

        public event System.Collections.Specialized.NotifyCollectionChangedEventHandler CollectionChanged;

        private void OriginalCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            CollectionChanged?.Invoke(this, new System.Collections.Specialized.NotifyCollectionChangedEventArgs(System.Collections.Specialized.NotifyCollectionChangedAction.Reset));
        }

        public override void Dispose()
        {
            // Unsubscribes before the base class disposes the wrapped collection.
            _originalCollectionWithNotifyCollectionChanged.CollectionChanged -= OriginalCollectionChanged;
            
            base.Dispose();
        }
    }
}
