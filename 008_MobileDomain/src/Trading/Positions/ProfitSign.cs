namespace Mobile.Domain.Trading.Positions
{
    /// <summary>
    /// Positive is zero and the default, so an unset sign reads Positive, not Zero.
    /// </summary>
    public enum ProfitSign
    {
        Positive,
        Negative,
        Zero
    }
}
