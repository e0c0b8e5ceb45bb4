/*
 * Converts a protobuf distance value into a domain decimal based on its distance type. Points pass
 * through unchanged, percentages go through ToMoneyFromCents, and any other type throws. The uint
 * overload widens its input and delegates, so both overloads share one switch.
 */
using Core.Container;
using Core.Protobuf.Common.Extensions;
using Core.Protobuf.Server.Common;
using Mobile.Infrastructure.Server.Symbols;
using System;

namespace Mobile.Infrastructure.Symbols
{
    [Export(InstanceKind.Singleton, typeof(IDistanceValuesTranslator))]
    public class DistanceTypeValuesTranslator : IDistanceValuesTranslator
    {
        public decimal ToDomainByDistanceType(long protoValue, ProtoSymbolDistanceType distanceType)
        {
            switch (distanceType)
            {
                case ProtoSymbolDistanceType.PROTO_SYMBOL_DISTANCE_TYPE_POINTS:
                    // Points are returned as-is, and the implicit conversion from long to decimal
                    // is exact.
                    return protoValue;

                case ProtoSymbolDistanceType.PROTO_SYMBOL_DISTANCE_TYPE_PERCENTAGE:
                    return protoValue.ToMoneyFromCents();

                default:
                    // Any enum value not listed above ends up here, so a new distance type must be
                    // added as a case before it can be converted.
                    throw new ArgumentOutOfRangeException(nameof(distanceType), distanceType, null);
            }
        }

        public decimal ToDomainByDistanceType(uint protoValue, ProtoSymbolDistanceType distanceType)
        {
            // Widening a uint to long cannot overflow, so every uint reaches the long overload
            // unchanged.
            return ToDomainByDistanceType((long)protoValue, distanceType);
        }
    }
}
