/*
 * Trade statistic time windows, numbered from All (0) up through OneYear (6) in declaration order.
 */
namespace Mobile.Domain.Copy.Roi
{
    public enum TradeStatisticPeriod : int
    {
        All,
        OneDay,
        OneWeek,
        OneMonth,
        ThreeMonths,
        SixMonths,
        OneYear
    }
}
