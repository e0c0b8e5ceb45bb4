namespace Mobile.Domain.Copy.Followers.FundsManagement.EquityStopLoss
{
    /// <summary>
    /// Outcome of setting or removing a follower's equity stop loss, with the threshold that was
    /// asked for (null when it was removed).
    /// </summary>
    public readonly struct SetEquityThresholdResult
    {
        public SetEquityThresholdResult(SetEquityThresholdResultCode code, decimal? equityThreshold)
        {
            Code = code;
            EquityThreshold = equityThreshold;
        }

        public SetEquityThresholdResultCode Code { get; }

        public decimal? EquityThreshold { get; }
    }
}
