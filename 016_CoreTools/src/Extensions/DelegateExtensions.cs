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

    public static void Raise<TArgs>(this EventHandler<TArgs> handler, object sender, TArgs args) => handler?.Invoke(sender, args);

    public static void Raise(this PropertyChangedEventHandler handler, object sender, PropertyChangedEventArgs args) =>
        handler?.Invoke(sender, args);

    public static void Raise(this PropertyChangedEventHandler handler, object sender, string propertyName) =>
        handler?.Invoke(sender, new PropertyChangedEventArgs(propertyName));
}
