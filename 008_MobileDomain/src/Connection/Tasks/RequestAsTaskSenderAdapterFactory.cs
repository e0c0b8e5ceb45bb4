/*
 * Single factory per container that builds RequestAsTaskSenderAdapter instances. Each adapter
 * wraps the given promise sender and shares the one injected timer factory.
 */
using Core.Container;
using Core.Tools.Timers.PowerConsumingTimer;

namespace Mobile.Domain.Connection.Tasks;

[Export(InstanceKind.SingleInstancePerContainer, typeof(IRequestAsTaskSenderAdapterFactory))]
public class RequestAsTaskSenderAdapterFactory : IRequestAsTaskSenderAdapterFactory
{
    private readonly IPowerConsumingMainThreadTimerFactory _timeoutTimerFactory;

    public RequestAsTaskSenderAdapterFactory(IPowerConsumingMainThreadTimerFactory timeoutTimerFactory)
    {
        _timeoutTimerFactory = timeoutTimerFactory;
    }

    /// <summary>
    /// Returns a new adapter on every call; nothing is cached per sender.
    /// </summary>
    public IRequestAsTaskSenderWithTimeout Create(IRequestAsPromiseSender requestAsPromiseSender)
    {
        return new RequestAsTaskSenderAdapter(requestAsPromiseSender, _timeoutTimerFactory);
    }
}
