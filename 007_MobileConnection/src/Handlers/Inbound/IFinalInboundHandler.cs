using Mobile.Connection.Connection.Pipelines;

namespace Mobile.Connection.Handlers.Inbound
{
    /// <summary>
    /// The last inbound handler. On&lt;T&gt;() gives the subscription for messages of type T.
    /// </summary>
    public interface IFinalInboundHandler : IInboundHandler
    {
        IMessageSubscription<T> On<T>();
    }
}
