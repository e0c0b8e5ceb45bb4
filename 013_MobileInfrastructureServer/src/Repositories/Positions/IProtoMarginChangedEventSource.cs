/*
 * Margin-changed events of positions as a position-changed event source; it adds no members of its
 * own.
 */
using Core.Protobuf.Server.Common;
using Mobile.Domain.Connection;
using Mobile.Domain.Symbols;
using Mobile.Infrastructure.Server.Repositories.Trading;

namespace Mobile.Infrastructure.Server.Repositories.Positions
{
    public interface IProtoMarginChangedEventSource : IPositionChangedEventSource<ProtoMarginChangedEvent>
    {
    }
}
