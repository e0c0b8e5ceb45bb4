/*
 * Static lists of protobuf message types, one named for trace-level logging and one for logging
 * the first receipt; there is no logic here.
 */
using System;
using System.Collections.Generic;
using Core.Protobuf.CId.Messages;
using Core.Protobuf.Common;
using Core.Protobuf.Server.Common;

namespace Mobile.Connection.Log
{
	public static class ProtoLogLevelHelper
	{
		public static readonly IEnumerable<Type> TraceLoggedProtoTypes = new[]
		{
			typeof(ProtoProxyPingReq),

			typeof(ProtoPingReq),

			typeof(ProtoCHMarketSentimentEvent),

			typeof(ProtoSpotEvent),
			typeof(ProtoDepthEvent),
			typeof(ProtoProxyPingRes),
			typeof(ProtoHeartbeatEvent),

			typeof(ProtoTraderGetDealReq),
			typeof(ProtoTraderGetDealRes),
			typeof(ProtoDealOffsetListReq),
			typeof(ProtoDealOffsetListRes),
		};

		/// <summary>
		/// Mutable and not readonly, so any change to this list is seen by every reader.
		/// </summary>
		public static List<Type> LogFirstReceiving = new List<Type>
		{
			typeof(ProtoSpotEvent)
		};
	}
}
