/*
 * Exposes margin-changed protocol events through the shared position event source base,
 * constructed with the server communicator. It adds no behaviour of its own.
 */
using Core.Container;
using Core.Protobuf.Server.Common;
using Mobile.Domain.Connection;
using Mobile.Domain.Symbols;
using Mobile.Infrastructure.Server.Repositories.Trading;

namespace Mobile.Infrastructure.Server.Repositories.Positions
{
    /// <summary>
    /// Defines an interface to event source of protocol margin changed event
    /// </summary>
    [Export(typeof(IProtoMarginChangedEventSource), InstanceKind.Single)]
    public sealed class ProtoMarginChangedEventSource : PositionChangedEventSource<ProtoMarginChangedEvent>, IProtoMarginChangedEventSource
    {
        public ProtoMarginChangedEventSource(IServerCommunicator serverCommunicator):
            base(serverCommunicator)
        {
        }
    }
}
