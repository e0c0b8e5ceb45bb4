namespace Mobile.Domain.Trading.Positions
{
    /// <summary>
    /// Positive is zero and the default, so an unset sign reads Positive, not Zero.
    /// </summary>
    public enum ProfitSign
    {
        Positive,
        Negative,
        Zero,

        /// <summary>
        /// The balance line's name for Zero: neither profit nor loss.
        /// </summary>
        Neutral = Zero
    }
}
