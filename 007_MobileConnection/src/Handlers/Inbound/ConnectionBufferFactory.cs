/*
 * Creates a new ConnectionBuffer on each call; the container export registers the factory under
 * IConnectionBufferFactory so consumers receive it through that interface.
 */
using Core.Container;
using Mobile.Connection.Connection.Network;
using Mobile.Connection.Implementation.Connection;

namespace Mobile.Connection.Handlers.Inbound
{
    [Export(InstanceKind.FactorySingleInstance, typeof(IConnectionBufferFactory))]
    public class ConnectionBufferFactory : IConnectionBufferFactory
    {
        public IConnectionBuffer CreateConnectionBufferForNewFrameProtocol()
        {
            return new ConnectionBuffer();
        }
    }
}
