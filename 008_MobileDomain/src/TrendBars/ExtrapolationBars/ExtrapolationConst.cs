/*
 * Holds bounds for bar indexes and bar open times. The index limits stay inside the int range, and
 * both times are UTC.
 */
namespace Mobile.Domain.TrendBars.ExtrapolationBars
{
    public class ExtrapolationConst
    {
        public const int MaxBarIndex = 2_100_000_000;
        public const int MinBarIndex = -2_100_000_000;

        public static DateTime MaxBarOpenTime = new DateTime(9998, 12, 31, 0, 0, 0, DateTimeKind.Utc);
        public static DateTime MinBarOpenTime = new DateTime(2, 1, 1, 0, 0, 0, DateTimeKind.Utc);
    }
}
