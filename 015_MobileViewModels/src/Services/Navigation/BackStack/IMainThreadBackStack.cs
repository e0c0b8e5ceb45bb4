/*
 * Back stack as seen on the main thread: push and delete items, and read them as an observable
 * collection.
 */
using System.Collections.ObjectModel;

namespace Mobile.ViewModels.Services.Navigation.BackStack;

public interface IMainThreadBackStack
{
    void Delete(IBackStackItem backStackItem);
    void Push(IBackStackItem backStackItem);
    ReadOnlyObservableCollection<IBackStackItem> MainThreadBackStack { get; }
}
