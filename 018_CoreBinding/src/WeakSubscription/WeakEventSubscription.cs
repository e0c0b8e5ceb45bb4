using System.Reflection;

namespace Core.Binding.WeakSubscription;

/// <summary>
/// Subscribes to an event of a source so that the source does not keep the listener alive: the
/// listener (the target of the handler) is held weakly, and once it is collected the next event
/// removes the subscription. Disposing removes it at once.
/// </summary>
internal sealed class WeakEventSubscription<TEventArgs> : IDisposable
{
    private static readonly MethodInfo _onSourceEventMethod =
        typeof(WeakEventSubscription<TEventArgs>).GetMethod(nameof(OnSourceEvent), BindingFlags.Instance | BindingFlags.NonPublic)!;

    private readonly WeakReference<object> _source;
    private readonly EventInfo _eventInfo;
    private readonly WeakReference<object> _listener;
    private readonly MethodInfo _handlerMethod;
    private readonly Delegate _staticHandler;
    private Delegate _sourceHandler;

    public WeakEventSubscription(object source, EventInfo eventInfo, Delegate handler)
    {
        if (source == null)
            throw new ArgumentNullException(nameof(source));
        if (eventInfo == null)
            throw new ArgumentNullException(nameof(eventInfo));
        if (handler == null)
            throw new ArgumentNullException(nameof(handler));

        _source = new WeakReference<object>(source);
        _eventInfo = eventInfo;

        if (handler.Target == null)
        {
            // A static handler has no listener to release.
            _staticHandler = handler;
        }
        else
        {
            _listener = new WeakReference<object>(handler.Target);
            _handlerMethod = handler.Method;
        }

        _sourceHandler = Delegate.CreateDelegate(eventInfo.EventHandlerType!, this, _onSourceEventMethod);
        eventInfo.AddEventHandler(source, _sourceHandler);
    }

    private void OnSourceEvent(object sender, TEventArgs e)
    {
        if (_staticHandler != null)
        {
            _staticHandler.DynamicInvoke(sender, e);
            return;
        }

        if (_listener.TryGetTarget(out var listener))
        {
            try
            {
                _handlerMethod.Invoke(listener, [sender, e]);
            }
            catch (TargetInvocationException exception) when (exception.InnerException != null)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(exception.InnerException).Throw();
            }

            return;
        }

        Dispose();
    }

    public void Dispose()
    {
        var sourceHandler = _sourceHandler;
        _sourceHandler = null;
        if (sourceHandler == null)
            return;

        if (_source.TryGetTarget(out var source))
            _eventInfo.RemoveEventHandler(source, sourceHandler);
    }
}
