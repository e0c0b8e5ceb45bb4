/*
 * Holds the UI-thread UIBackStackChanged event and, on each raise, forwards the change through the
 * main-thread dispatcher. UI subscribers always run before the forwarded main-thread event is
 * handed to the dispatcher.
 */
using System;
using Core.Tools.Extensions;
using Core.Tools.Threading.Asserts;
using Core.Tools.Threading.Dispatcher;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.Droid.miriNex.Navigation;

/// <summary>
/// Raises the change on the UI thread, then passes it to the main thread's
/// AfterUIBackStackChanged, which navigation commands wait for.
/// </summary>
public class UIThreadNavigationEvents : IUIThreadNavigationEvents
{
    private readonly IMainThreadDispatcher _mainThreadDispatcher;
    private readonly IUIBackStackMainThreadEventSource _uiBackStackMainThreadEventSource;

    public UIThreadNavigationEvents(IUIBackStackMainThreadEventSource uiBackStackMainThreadEventSource, IMainThreadDispatcher mainThreadDispatcher)
    {
        _uiBackStackMainThreadEventSource = uiBackStackMainThreadEventSource;
        _mainThreadDispatcher = mainThreadDispatcher;
    }

    public event Action UIBackStackChanged;

    public void RaiseUIBackStackChanged()
    {
        // Raising is only valid on the UI thread, and the assert enforces that.
        ThreadAssert.IsUI();

        UIBackStackChanged.Raise();

        // Only the concrete UIBackStackMainThreadEventSource exposes the raise method, so any
        // other implementation is never forwarded to.
        if (_uiBackStackMainThreadEventSource is UIBackStackMainThreadEventSource eventSource)
        {
            _mainThreadDispatcher.TryExecuteSyncOrSchedule(eventSource.RaiseAfterUIBackStackChanged, nameof(UIThreadNavigationEvents));
        }
    }
}
