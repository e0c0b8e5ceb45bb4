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
        UnknownError
    }
}
