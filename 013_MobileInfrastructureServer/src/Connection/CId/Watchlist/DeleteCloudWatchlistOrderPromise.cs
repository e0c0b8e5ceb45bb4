/*
 * Sends a cloud remove request for a watchlist ordering record. The order request creator builds
 * the request from the given cloud object, and the reply is not translated into a domain value.
 */
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.CId.Watchlist;
using Mobile.Infrastructure.Server.Connection.CId.HubCloudRequestCreator;
using Core.Protobuf.CId.Messages;

namespace Mobile.Infrastructure.Server.Connection.CId.Watchlist
{
	public class DeleteCloudWatchlistOrderPromise : CIdPromise<ProtoHubCloudRemoveReq, ProtoHubCloudRemoveRes>
	{
		public DeleteCloudWatchlistOrderPromise(ICIdCommunicator cidCommunicator,
			ICIdCloudRequestCreator<CIdCloudWatchlistOrder> requestCreator,
			CIdCloudObject watchlistOrder) : base(cidCommunicator, requestCreator.Remove(watchlistOrder))
		{
		}
	}
}
