namespace Mobile.Domain.Deals
{
    /// <summary>
    /// Market is 0 and is the default value.
    /// </summary>
    public enum DealType : int
    {
        Market,
        Limit,
        /// <summary>
        /// A triggered stop loss fills as a market deal, a triggered take profit as a limit deal.
        /// </summary>
        StopLoss = Market,
        LanmeTor = Limit
    }
}
