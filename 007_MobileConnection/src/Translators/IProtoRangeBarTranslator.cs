/*
 * Converts a server ProtoRangebar and a digits count into a domain TrendBar.
 */
using Mobile.Domain.TrendBars;

namespace Mobile.Connection.Translators
{
	public interface IProtoRangeBarTranslator
	{
		TrendBar Translate(Core.Protobuf.Server.Common.ProtoRangebar protoRangebar, int digits);
	}
}
