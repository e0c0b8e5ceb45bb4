/*
 * Holds the single back stack: an observable list whose last element is the top screen, changed
 * only on the main thread through Push and Delete. The same data is exposed as a read-only view
 * for main-thread readers and as a UI-thread collection built from that view, so both interfaces
 * this class serves read one stack.
 */
using System.Collections.ObjectModel;
using Mobile.ViewModels.Instrumentation.Collections;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Threading.Asserts;

namespace Mobile.ViewModels.Services.Navigation.BackStack;

[Export(InstanceKind.SingleInstance, typeof(IMainThreadBackStack), typeof(IUIThreadBackStack))]
public class NavigationBackStackProvider : IMainThreadBackStack, IUIThreadBackStack
{
    private readonly ObservableCollection<IBackStackItem>               _backStack;
    private readonly ReadOnlyObservableCollection<IBackStackItem>       _readOnlyMainThreadBackStackCollection;
    private readonly UIThreadCollection<IBackStackItem>                 _uiThreadBackStack;

    public NavigationBackStackProvider()
    {
        _backStack = new ObservableCollection<IBackStackItem>();
        // The read-only wrapper stops readers from changing the stack, so every change goes
        // through Push or Delete and their main-thread assertion.
        _readOnlyMainThreadBackStackCollection = new ReadOnlyObservableCollection<IBackStackItem>(_backStack);
        _uiThreadBackStack = _readOnlyMainThreadBackStackCollection.AsUIThreadCollection();
    }

    public void Delete(IBackStackItem backStackItem)
    {
        ThreadAssert.IsMain();
        _logger.Info($"Delete {backStackItem.ViewModelType.Name}, backStackItem.HashCode: {backStackItem.GetHashCode()}");
        // Remove drops the first equal item and does nothing if the item is absent.
        _backStack.Remove(backStackItem);
    }

    public void Push(IBackStackItem backStackItem)
    {
        ThreadAssert.IsMain();
        _logger.Info($"Push {backStackItem.ViewModelType.Name}, backStackItem.HashCode: {backStackItem.GetHashCode()}");
        // Adding at the end makes the new item the top of the stack, which is why callers take
        // LastOrDefault for the current screen.
        _backStack.Add(backStackItem);
    }

    public ReadOnlyObservableCollection<IBackStackItem> MainThreadBackStack => _readOnlyMainThreadBackStackCollection;
    public UIThreadCollection<IBackStackItem> UIThreadBackStack => _uiThreadBackStack;

    private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(NavigationBackStackProvider));
}
