namespace Mobile.Domain.Trading.Signals
{
    /// <summary>
    /// Intraday is zero and the default when no term is set.
    /// </summary>
    public enum TargetTerm
    {
        Intraday,
        ShortTerm,
        LongTerm = 2,
        /// <summary>
        /// Targets on the daily chart: daily periods map to ShortTerm (ChartFramePeriodExtensions).
        /// </summary>
        Day = ShortTerm,
    }
}
