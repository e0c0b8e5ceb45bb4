using System;

namespace Core.Protobuf.Common.Extensions
{
    /// <summary>
    /// Money in messages that implement IProtoMoneyDigits is a long scaled by 10^MoneyDigits:
    /// with MoneyDigits 2, 50000 means 500.00.
    /// </summary>
    public static class ProtoMoneyDigitsExtensions
    {
        public static decimal ToMoneyWithPrecision(this IProtoMoneyDigits protoMoneyDigits, long value)
        {
            return ToMoneyWithPrecision(value, protoMoneyDigits.MoneyDigits);
        }

        public static decimal? ToMoneyWithPrecisionIfSpecified(this IProtoMoneyDigits protoMoneyDigits, long value, bool isSpecified)
        {
            return isSpecified ? protoMoneyDigits.ToMoneyWithPrecision(value) : null;
        }

        public static decimal ToMoneyWithPrecision(long value, long moneyDigits)
        {
            return value / Scale(moneyDigits);
        }

        /// <summary>
        /// The reverse of ToMoneyWithPrecision, rounded half away from zero to the given digits.
        /// </summary>
        public static long ToProtoMoneyWithPrecision(this decimal amount, long moneyDigits)
        {
            return checked((long)Math.Round(amount * Scale(moneyDigits), MidpointRounding.AwayFromZero));
        }

        private static decimal Scale(long moneyDigits)
        {
            var scale = 1m;
            for (var i = 0; i < moneyDigits; i++)
            {
                scale *= 10m;
            }

            return scale;
        }
    }
}
