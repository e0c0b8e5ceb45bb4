using UIThreadDispatcher = Core.Binding.Core.MvxUIThreadDispatcher;

namespace Core.Binding.BindingsServices;

/// <summary>
/// Static access for view models to the UI thread dispatcher of the platform. Without a platform
/// dispatcher (tests, startup) the action runs at once on the calling thread.
/// </summary>
public static class MvxUIThreadDispatcher
{
    public static void RequestUIThreadAction(Action action)
    {
        var dispatcher = UIThreadDispatcher.Instance;
        if (dispatcher == null)
            action();
        else
            dispatcher.RequestMainThreadAction(action);
    }

    public static void RequestUIThreadAction<T>(Action<T> action, T argument)
    {
        var dispatcher = UIThreadDispatcher.Instance;
        if (dispatcher == null)
            action(argument);
        else
            dispatcher.RequestMainThreadAction(action, argument);
    }
}
