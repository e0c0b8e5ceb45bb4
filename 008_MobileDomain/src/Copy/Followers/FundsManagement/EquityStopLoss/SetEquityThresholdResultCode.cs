namespace Mobile.Domain.Copy.Followers.FundsManagement.EquityStopLoss
{
    public enum SetEquityThresholdResultCode
    {
        /// <summary>
        /// There are two success codes, so check both when testing for success.
        /// </summary>
        SetSuccessfully,
        RemovedSuccessfully,
        
        InvalidEquityThreshold,
        UnknownError,

        /// <summary>
        /// Other names used for the same outcomes where the result is made and shown: set or
        /// changed, removed, rejected threshold, and any other failure.
        /// </summary>
        Changed = SetSuccessfully,
        Updated = SetSuccessfully,
        Removed = RemovedSuccessfully,
        InvalidEquity = InvalidEquityThreshold,
        InvalidThreshold = InvalidEquityThreshold,
        UndeterminedError = UnknownError,
        Failure = UnknownError
    }
}
