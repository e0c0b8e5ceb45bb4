using System.Collections.Specialized;
using System.ComponentModel;
using System.Reflection;
using Core.Binding.Core;

namespace Core.Binding.WeakSubscription;

/// <summary>
/// Event subscriptions that do not keep the listener alive. Each returns the subscription; disposing
/// it unsubscribes. The handler must be a method of a living object (not a lambda whose closure
/// nobody else holds).
/// </summary>
public static class WeakSubscriptionExtensions
{
    private static readonly EventInfo _propertyChangedEvent = typeof(INotifyPropertyChanged).GetEvent(nameof(INotifyPropertyChanged.PropertyChanged))!;
    private static readonly EventInfo _collectionChangedEvent = typeof(INotifyCollectionChanged).GetEvent(nameof(INotifyCollectionChanged.CollectionChanged))!;
    private static readonly EventInfo _canExecuteChangedEvent = typeof(IMobileCommand).GetEvent(nameof(IMobileCommand.CanExecuteChanged))!;

    public static IDisposable WeakSubscribe(this INotifyPropertyChanged source, EventHandler<PropertyChangedEventArgs> eventHandler)
    {
        return new WeakEventSubscription<PropertyChangedEventArgs>(source, _propertyChangedEvent, eventHandler);
    }

    public static IDisposable WeakSubscribe(this INotifyCollectionChanged source, EventHandler<NotifyCollectionChangedEventArgs> eventHandler)
    {
        return new WeakEventSubscription<NotifyCollectionChangedEventArgs>(source, _collectionChangedEvent, eventHandler);
    }

    public static IDisposable WeakSubscribe(this IMobileCommand source, EventHandler<EventArgs> eventHandler)
    {
        return new WeakEventSubscription<EventArgs>(source, _canExecuteChangedEvent, eventHandler);
    }

    /// <summary>
    /// Subscribes to the public event named <paramref name="eventName"/> of an EventHandler type.
    /// </summary>
    public static IDisposable WeakSubscribe<TSource>(this TSource source, string eventName, EventHandler eventHandler)
        where TSource : class
    {
        return new WeakEventSubscription<EventArgs>(source, FindEvent(source, eventName), eventHandler);
    }

    /// <summary>
    /// Subscribes to the public event named <paramref name="eventName"/> of an EventHandler&lt;TEventArgs&gt; type.
    /// </summary>
    public static IDisposable WeakSubscribe<TSource, TEventArgs>(this TSource source, string eventName, EventHandler<TEventArgs> eventHandler)
        where TSource : class
    {
        return new WeakEventSubscription<TEventArgs>(source, FindEvent(source, eventName), eventHandler);
    }

    private static EventInfo FindEvent(object source, string eventName)
    {
        if (source == null)
            throw new ArgumentNullException(nameof(source));

        return source.GetType().GetEvent(eventName, BindingFlags.Instance | BindingFlags.Public)
               ?? throw new ArgumentException($"{source.GetType().FullName} has no public event '{eventName}'", nameof(eventName));
    }
}
