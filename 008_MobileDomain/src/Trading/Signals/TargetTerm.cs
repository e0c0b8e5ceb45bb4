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
    }
}
