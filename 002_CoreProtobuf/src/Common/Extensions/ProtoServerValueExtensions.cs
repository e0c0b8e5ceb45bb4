/*
 * Converts scaled integer values from the server into decimals and doubles by dividing them by
 * fixed scales.
 */
namespace Core.Protobuf.Common.Extensions
{
    /// <summary>
    /// Prices travel as longs in 1/100000 of a unit (1.23456 is sent as 123456); percentages travel
    /// as hundredths of a percent (12.34 % is sent as 1234).
    /// </summary>
    public static class ProtoServerValueExtensions
    {
        public const decimal ServerQuoteScale = 100000m;

        public const decimal ServerPercentScale = 100m;

        public static decimal ToDecimalFromServerQuote(this long quote)
        {
            // Decimal division is exact here because any long needs at most 19 digits. For
            // example, 123456 gives 1.23456 and -50 gives -0.0005.
            return quote / ServerQuoteScale;
        }

        public static decimal? ToDecimalFromServerQuote(this long quote, bool isSpecified)
        {
            return isSpecified ? quote.ToDecimalFromServerQuote() : null;
        }

        public static double ToDoubleFromServerQuote(this long quote)
        {
            // Divides in decimal first and converts to double once at the end, so only that final
            // conversion rounds.
            return (double)quote.ToDecimalFromServerQuote();
        }

        public static double ToDoubleFromServerQuote(this ulong quote)
        {
            // A ulong converts to decimal without loss, so values above long.MaxValue still divide
            // exactly before the cast.
            return (double)(quote / ServerQuoteScale);
        }

        public static decimal ToPercentFromServerPercent(this long serverPercent)
        {
            return serverPercent / ServerPercentScale;
        }

        /// <summary>
        /// 1234 gives 12.34, and -5 gives -0.05.
        /// </summary>
        public static decimal ToPercentFromServerPercent(this int serverPercent)
        {
            return serverPercent / ServerPercentScale;
        }
    }
}
