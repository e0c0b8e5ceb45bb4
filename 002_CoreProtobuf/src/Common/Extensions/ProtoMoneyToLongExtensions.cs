using System;

namespace Core.Protobuf.Common.Extensions
{
    /// <summary>
    /// Money, volume and stake travel as whole cents in a long: 12.34 is sent as 1234.
    /// </summary>
    public static class ProtoMoneyToLongExtensions
    {
        /// <summary>
        /// The largest amount whose cents still fit in a long.
        /// </summary>
        public static readonly decimal MaxProtoMoney = long.MaxValue / 100m;

        /// <summary>
        /// Rounds to whole cents, half away from zero: 1.005 becomes 101.
        /// </summary>
        public static long ToProtoMoney(this decimal value)
        {
            return checked((long)Math.Round(value * 100m, MidpointRounding.AwayFromZero));
        }

        public static decimal ToMoneyFromCents(this long cents)
        {
            return cents / 100m;
        }

        public static decimal ToMoneyFromCents(this int cents)
        {
            return cents / 100m;
        }

        public static decimal? ToMoneyFromCentsIfSpecified(this long cents, bool isSpecified)
        {
            return isSpecified ? cents.ToMoneyFromCents() : null;
        }
    }
}
