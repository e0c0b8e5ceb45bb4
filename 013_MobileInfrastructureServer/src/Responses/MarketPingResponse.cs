/*
 * Pairs an empty ping request type with a response that carries the ping time.
 */
using Mobile.Connection.Connection.Requests;
using Mobile.Connection.Connection.Responses;

namespace Mobile.Infrastructure.Server.Responses;

public class MarketPingRequest : IPingRequest
{
}

public class MarketPingResponse : PingResponse
{
	public MarketPingResponse(TimeSpan pingTime)
		: base(pingTime)
	{
	}
}
