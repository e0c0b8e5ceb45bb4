using Core.Container;
using Core.Protobuf.Server.Common;
using Mobile.Domain.Connection;
using Mobile.Domain.Symbols;
using Mobile.Infrastructure.Server.Repositories.Trading;

namespace Mobile.Infrastructure.Server.Repositories.Positions
{
    /// <summary>
    /// Defines an interface to event source of trailing sl changed protocol event
    /// </summary>
    [Export(typeof(IProtoTrailingSLChangedEventSource), InstanceKind.Single)]
    public sealed class ProtoTrailingSLChangedEventSource : PositionChangedEventSource<ProtoTrailingSLChangedEvent>, IProtoTrailingSLChangedEventSource
    {
        /// <summary>
        /// All subscription logic lives in PositionChangedEventSource; this type only fixes the
        /// message type to ProtoTrailingSLChangedEvent.
        /// </summary>
        public ProtoTrailingSLChangedEventSource(IServerCommunicator serverCommunicator)
            : base(serverCommunicator)
        {
        }
    }
}
