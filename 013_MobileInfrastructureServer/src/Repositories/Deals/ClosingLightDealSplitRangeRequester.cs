/*
 * Sends one deal-list request for a time range and returns the closing deals of the answer;
 * readiness is delegated to the communicator through the base.
 */
using Core.Container;
using Core.Protobuf.Server.Common;
using Core.Tools.Cancellation;
using Core.Tools.Time;
using Core.Tools.Tasks;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Connection;

namespace Mobile.Infrastructure.Server.Repositories.Deals;

/// <summary>
/// Asks the trading server for the account's closing deals executed in a range; ready while the
/// trading connection is.
/// </summary>
[Export(InstanceKind.Singleton, typeof(IClosingLightDealSplitRangeRequester))]
public sealed class ClosingLightDealSplitRangeRequester : ReadyStatusWrapper, IClosingLightDealSplitRangeRequester
{
	private readonly IServerCommunicator _communicator;

	public ClosingLightDealSplitRangeRequester(IServerCommunicator communicator) : base(communicator)
	{
		_communicator = communicator;
	}

	public async Task<Result<IReadOnlyCollection<ProtoLightClosingDeal>>> RequestItemsAsync(DateTime from, DateTime to, IPublicCancellationToken cancellationToken)
	{
		// Both bounds are sent as milliseconds since 1970, from GetTotalMillisecondsFrom1970.
		var request = new ProtoLightDealListReq { FromTimestamp = from.GetTotalMillisecondsFrom1970(), ToTimestamp = to.GetTotalMillisecondsFrom1970() };
		var result = await _communicator.SendRequestAsTask<ProtoLightDealListRes>(request, cancellationToken);
		// A failed request becomes an Error with no detail; a successful one wraps the answer's
		// ClosingDeal collection.
		return result.Succeed
			? new Ok<IReadOnlyCollection<ProtoLightClosingDeal>>(result.Response.ClosingDeal)
			: new Error<IReadOnlyCollection<ProtoLightClosingDeal>>();
	}
}
