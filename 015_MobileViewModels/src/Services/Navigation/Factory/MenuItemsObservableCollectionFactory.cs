/*
 * Create takes a fresh menu item collection from the injected delegate, turns it into a UI-thread
 * collection, and hands both back as one object. The nested wrapper sends events, Count, the
 * indexer and enumeration to the UI-thread collection, and its Dispose releases the UI-thread
 * collection and then the source.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using Core.Container;
using Mobile.ViewModels.Apps.Menu.Items;
using Mobile.ViewModels.Instrumentation.Collections;

namespace Mobile.ViewModels.Services.Navigation.Factory;

[Export(typeof(IMenuItemsObservableCollectionFactory))]
public class MenuItemsObservableCollectionFactory : IMenuItemsObservableCollectionFactory
{
    /// <summary>
    /// Called once per Create, so no two results share a source collection.
    /// </summary>
    private readonly Func<IMenuItemsObservableCollection> _menuItemsObservableCollectionFactory;

    public MenuItemsObservableCollectionFactory(Func<IMenuItemsObservableCollection> menuItemsObservableCollectionFactory)
    {
        _menuItemsObservableCollectionFactory = menuItemsObservableCollectionFactory;
    }

    public IUIThreadCollection<IMenuItemViewModelBase> Create()
    {
        // The caller owns the result; only its Dispose releases the source taken from the
        // delegate.
        return new OwningUIThreadCollection(_menuItemsObservableCollectionFactory());
    }

    /// <summary>
    /// The UI-thread copy of one menu item collection; it owns that collection and disposes it.
    /// </summary>
    private sealed class OwningUIThreadCollection : IUIThreadCollection<IMenuItemViewModelBase>
    {
        private readonly IMenuItemsObservableCollection _source;
        private readonly UIThreadCollection<IMenuItemViewModelBase> _uiThreadCollection;

        public OwningUIThreadCollection(IMenuItemsObservableCollection source)
        {
            _source = source;
            // The UI-thread collection is built once from the source; all reads below go to it,
            // never to the source directly.
            _uiThreadCollection = source.AsUIThreadCollection();
        }

        /// <summary>
        /// Handlers attach to the UI-thread collection, so they hear changes as that copy applies
        /// them, not as the source raises them.
        /// </summary>
        public event NotifyCollectionChangedEventHandler CollectionChanged
        {
            add => _uiThreadCollection.CollectionChanged += value;
            remove => _uiThreadCollection.CollectionChanged -= value;
        }

        public event Action UpdateFinished
        {
            add => _uiThreadCollection.UpdateFinished += value;
            remove => _uiThreadCollection.UpdateFinished -= value;
        }

        public int Count => _uiThreadCollection.Count;

        public IMenuItemViewModelBase this[int index] => _uiThreadCollection[index];

        public IEnumerator<IMenuItemViewModelBase> GetEnumerator() => _uiThreadCollection.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        /// <summary>
        /// The UI-thread copy, built on the source, is disposed before the source itself.
        /// </summary>
        public void Dispose()
        {
            _uiThreadCollection.Dispose();
            _source.Dispose();
        }
    }
}
