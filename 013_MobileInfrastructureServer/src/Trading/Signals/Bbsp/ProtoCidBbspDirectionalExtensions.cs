/*
 * Converts the protobuf Bbsp directional value into the domain TargetDirection, keeping Bullish,
 * Bearish and Neutral one to one.
 */
using System;
using Core.Protobuf.CId.Messages;
using Mobile.Domain.Trading.Signals;

namespace Mobile.Infrastructure.Server.Trading.Signals.Bbsp
{
    public static class ProtoCidBbspDirectionalExtensions
    {
        public static TargetDirection ToDomain(this ProtoCIDBbspDirectional bbspDirectional)
        {
            switch (bbspDirectional)
            {
                case ProtoCIDBbspDirectional.Bullish:
                    return TargetDirection.Bullish;
                case ProtoCIDBbspDirectional.Bearish:
                    return TargetDirection.Bearish;
                case ProtoCIDBbspDirectional.Neutral:
                    return TargetDirection.Neutral;
                // A value outside these three throws ArgumentOutOfRangeException, so the Bbsp
                // translator fails for the whole target rather than choosing a direction.
                default:
                    throw new ArgumentOutOfRangeException(nameof(bbspDirectional), bbspDirectional, null);
            }
        }
    }
}
