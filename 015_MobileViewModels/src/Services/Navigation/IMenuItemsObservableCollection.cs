/*
 * A disposable enumerable of menu item view models that raises collection change events;
 * MenuItemsObservableCollectionFactory takes one as its source and disposes it with its wrapper.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using Mobile.ViewModels.Apps.Menu;
using Mobile.ViewModels.Apps.Menu.Items;

namespace Mobile.ViewModels.Services.Navigation;

public interface IMenuItemsObservableCollection : IEnumerable<IMenuItemViewModelBase>, INotifyCollectionChanged, IDisposable
{
    IEnumerator<IMenuItemViewModelBase> GetEnumerator();
    event NotifyCollectionChangedEventHandler? CollectionChanged;
}
