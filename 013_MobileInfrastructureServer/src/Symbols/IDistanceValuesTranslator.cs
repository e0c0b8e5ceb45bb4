/*
 * Converts proto distance values, given as long or uint, to decimal according to a symbol distance
 * type.
 */
using Core.Protobuf.Server.Common;

namespace Mobile.Infrastructure.Server.Symbols;

public interface IDistanceValuesTranslator
{
	decimal ToDomainByDistanceType(long protoValue, ProtoSymbolDistanceType distanceType);
	decimal ToDomainByDistanceType(uint protoValue, ProtoSymbolDistanceType distanceType);
}
