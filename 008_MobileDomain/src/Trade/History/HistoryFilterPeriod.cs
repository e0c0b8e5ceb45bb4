namespace Mobile.Domain.Trade.History
{
    /// <summary>
    /// ⚠️ Do not reorder or change names here without checking analytics mapping systems.
    /// Required for proper event attribution in trading analytics.
    /// </summary>
    public enum HistoryFilterPeriod
    {
        /// <summary>
        /// Values are explicit; a new period needs an unused number, and 10 is the next free one.
        /// </summary>
        Today = 0,
        Yesterday = 1,
        CurrentWeek = 2,
        CurrentMonth = 3,
        PreviousMonth = 4,
        Last3Months = 5,
        Last6Months = 6,
        LastYear = 7,
        AllHistory = 8,
        CustomRange = 9,
        ThisWeek = CurrentWeek,
    }
}
