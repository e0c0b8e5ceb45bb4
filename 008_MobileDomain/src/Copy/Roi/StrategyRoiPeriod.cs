/*
 * ROI time ranges from one day to one year, or all history; AllTime and Monthly are aliases.
 */
namespace Mobile.Domain.Copy.Roi
{
    public enum StrategyRoiPeriod
    {
        All,
        OneDay,
        OneWeek,
        OneMonth,
        ThreeMonths,
        SixMonths,
        OneYear,
        AllTime = All,
        Monthly = OneMonth,
    }
}
