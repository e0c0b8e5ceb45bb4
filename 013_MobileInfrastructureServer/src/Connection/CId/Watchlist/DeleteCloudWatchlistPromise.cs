/*
 * Sends a cloud remove request for a watchlist. The watchlist request creator builds the request
 * from the given cloud object, and the reply carries no translated value.
 */
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.CId.Watchlist;
using Mobile.Infrastructure.Server.Connection.CId.HubCloudRequestCreator;
using Core.Protobuf.CId.Messages;

namespace Mobile.Infrastructure.Server.Connection.CId.Watchlist
{
	public class DeleteCloudWatchlistPromise : CIdPromise<ProtoHubCloudRemoveReq, ProtoHubCloudRemoveRes>
	{
		public DeleteCloudWatchlistPromise(ICIdCommunicator cidCommunicator,
			ICIdCloudRequestCreator<CIdCloudWatchlist> requestCreator,
			CIdCloudObject watchlist) : base(cidCommunicator, requestCreator.Remove(watchlist))
		{
		}
	}
}
