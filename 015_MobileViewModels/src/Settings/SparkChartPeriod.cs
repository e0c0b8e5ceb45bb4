namespace Mobile.ViewModels.Settings
{
    /// <summary>
    /// The time span shown by the small charts of the watchlist.
    /// </summary>
    public enum SparkChartPeriod
    {
        Hour,
        Day,
        Week
    }
}
