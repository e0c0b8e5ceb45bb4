/*
 * Maps the two symbol distance kinds, min and max, one to one between the protobuf and domain
 * enums in both directions. Unlike the quote type mapping there is no fallback: any other value,
 * such as an undefined integer cast to the enum, throws ArgumentOutOfRangeException carrying that
 * value.
 */
using System;
using Mobile.Domain.Symbols;
using Core.Protobuf.Server.Common;

namespace Mobile.Infrastructure.Server.Symbols
{
    public static class SymbolDistanceTypeExtensions
    {
        public static SymbolDistanceType ToDomain(this ProtoSymbolDistanceType protoSymbolDistanceType)
        {
            switch (protoSymbolDistanceType)
            {
                case ProtoSymbolDistanceType.minDistance:
                    return SymbolDistanceType.Min;
                case ProtoSymbolDistanceType.maxDistance:
                    return SymbolDistanceType.Max;
                default:
                    // The null message leaves the exception's default text; the parameter name and
                    // the actual value identify the case.
                    throw new ArgumentOutOfRangeException(nameof(protoSymbolDistanceType), protoSymbolDistanceType, null);
            }
        }

        public static ProtoSymbolDistanceType ToProto(this SymbolDistanceType symbolDistanceType)
        {
            switch (symbolDistanceType)
            {
                case SymbolDistanceType.Min:
                    return ProtoSymbolDistanceType.minDistance;
                case SymbolDistanceType.Max:
                    return ProtoSymbolDistanceType.maxDistance;
                default:
                    throw new ArgumentOutOfRangeException(nameof(symbolDistanceType), symbolDistanceType, null);
            }
        }
    }
}
