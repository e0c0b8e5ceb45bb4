using System.ComponentModel;

namespace Core.Tools.Extensions;

/// <summary>
/// Invokes an event's delegate when it has subscribers; a null delegate does nothing.
/// </summary>
public static class DelegateExtensions
{
    public static void Raise(this Action action) => action?.Invoke();

    public static void Raise<T>(this Action<T> action, T argument) => action?.Invoke(argument);

    public static void Raise<T1, T2>(this Action<T1, T2> action, T1 argument1, T2 argument2) => action?.Invoke(argument1, argument2);

    public static void Raise<T1, T2, T3>(this Action<T1, T2, T3> action, T1 argument1, T2 argument2, T3 argument3) =>
        action?.Invoke(argument1, argument2, argument3);

    public static void Raise(this EventHandler handler, object sender, EventArgs args) => handler?.Invoke(sender, args);

    public static void Raise(this EventHandler handler, object sender) => handler?.Invoke(sender, EventArgs.Empty);

    public static void Raise(this EventHandler handler) => handler?.Invoke(null, EventArgs.Empty);

    /// <summary>
    /// A handler that calls <paramref name="handler"/> while its target is alive, without keeping
    /// the target alive: an event source that outlives the subscriber does not leak it.
    /// </summary>
    public static EventHandler AsWeak(this EventHandler handler)
    {
        if (handler == null || handler.Target == null)
            return handler;

        var target = new WeakReference(handler.Target);
        var method = handler.Method;
        return (sender, args) =>
        {
            var alive = target.Target;
            if (alive != null)
                method.Invoke(alive, new[] { sender, args });
        };
    }

    public static void Raise<TArgs>(this EventHandler<TArgs> handler, object sender, TArgs args) => handler?.Invoke(sender, args);

    public static void Raise(this PropertyChangedEventHandler handler, object sender, PropertyChangedEventArgs args) =>
        handler?.Invoke(sender, args);

    public static void Raise(this PropertyChangedEventHandler handler, object sender, string propertyName) =>
        handler?.Invoke(sender, new PropertyChangedEventArgs(propertyName));
}
