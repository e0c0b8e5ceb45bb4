/*
 * Maps the protobuf deal type onto the domain DealType: market maps to market and limit maps to
 * limit.
 */
using System;
using Core.Protobuf.Server.Common;
using Mobile.Domain.Deals;

namespace Mobile.Domain.Extensions
{
    public static class ProtoDealTypeExtensions
    {
        public static DealType ToDealType(this ProtoDealType protoDealType)
        {
            switch (protoDealType)
            {
                case ProtoDealType.MARKET_DEAL:
                    return DealType.Market;
                case ProtoDealType.LIMIT_DEAL:
                    return DealType.Limit;
                default:
                    // Any other value throws ArgumentOutOfRangeException carrying that value,
                    // rather than mapping it to a default.
                    throw new ArgumentOutOfRangeException(nameof(protoDealType), protoDealType, null);
            }
        }
    }
}
