/*
 * Wraps a delegate as a simple-event listener. The wrapper itself is what gets subscribed, so
 * removal needs the same wrapper instance.
 */
using Core.Tools.Extensions;

namespace Mobile.Domain.Application.Events.Simple;

public class SimpleEventListener<T> : ISimpleEventListener<T>
{
    private readonly Action<T> _eventHandler;

    public SimpleEventListener(Action<T> eventHandler)
    {
        _eventHandler = eventHandler;
    }

    public void OnEvent(T value)
    {
        _eventHandler.Invoke(value);
    }
}
