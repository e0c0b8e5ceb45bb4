/*
 * Answers a trading ping with a response array holding one MarketPingResponse built from the
 * measured ping time, and each call creates a new array.
 */
using System;
using Core.Container;
using Mobile.Connection.Handlers.InboundAndOutbound.PingHandlers;
using Mobile.Infrastructure.Server.Responses;

namespace Mobile.Infrastructure.Connection.Handlers
{
	[Export(typeof(ITradingPingResponseFactory))]
	public class MobileTradingPingResponseFactory : ITradingPingResponseFactory
	{
		public object[] CreateResponse(TimeSpan pingTime)
		{
			return new object[] { new MarketPingResponse(pingTime) };
		}
	}
}
