/*
 * Event carrying a T value. Raise passes the value to each listener's OnEvent under the base
 * class's thread checks.
 */
using Core.Tools.Threading;

namespace Mobile.Domain.Application.Events.Simple;

public class SimpleEvent<T> : Event<ISimpleEventListener<T>>, ISimpleEvent<T>
{
    public SimpleEvent()
    {
    }

    public SimpleEvent(ThreadKind threadKind) : base(threadKind)
    {
    }

    public void Raise(T value)
    {
        ForEachListener(listener => listener.OnEvent(value));
    }
}
