/*
 * Returns collections of proto positions and proto orders through get-and-clear calls, and raises
 * an event when trades are received.
 */
using Core.Protobuf.Server.Common;

namespace Mobile.Infrastructure.Server.Repositories.Positions;

public interface IProtoReadyTradesListProvider
{
	IReadOnlyCollection<ProtoPosition> GetAndClearProtoPositions();
	IReadOnlyCollection<ProtoOrder> GetAndClearProtoOrders();
	event Action TradesReceived;
}
