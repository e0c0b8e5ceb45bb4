namespace Mobile.Domain.Account
{
    /// <summary>
    /// How the margin of a limited risk account is calculated: from the leverage, from the
    /// guaranteed stop loss, or from both.
    /// </summary>
    public enum LimitedRiskMarginCalculationStrategy
    {
        ByLeverage,
        StopLoss,
        Combined,
        ByWorstCase
    }
}
