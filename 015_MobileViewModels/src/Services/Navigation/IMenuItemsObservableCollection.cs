using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using Mobile.ViewModels.Apps.Menu;

namespace Mobile.ViewModels.Services.Navigation;

public interface IMenuItemsObservableCollection : IDisposable
{
    IEnumerator<IMenuItemViewModelBase> GetEnumerator();
    event NotifyCollectionChangedEventHandler? CollectionChanged;
}
