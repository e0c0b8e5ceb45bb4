namespace Mobile.Domain.Copy.Followers
{
    public enum FollowerStatus
    {
        /// <summary>
        /// Started is member zero and so is the default value.
        /// </summary>
        Started,
        Stopping,
        Stopped,
        Error,
        Deleted,
        FollowingAndCopyOperationsPaused,
        FollowingAndOpeningPositionsPaused,
        FollowingAndCopyOperationsStopped,
        FollowingActive = Started,
        StoppedFollowing = Stopped,
        SubscriptionIsCreated = Started,
        CopyActive = Started,
        StoppingOperation = Stopping,
        /// <summary>
        /// The server has no separate states for a stop-out or a stop awaiting a restart: both are Stopped.
        /// </summary>
        CloseAndStopOut = Stopped,
        ClosedAndWaitForSignal = Stopped,
        FullyStopped = Stopped,
        /// <summary>
        /// A subscription whose start failed waits for funds: the server reports it as Error.
        /// </summary>
        PendingSubscribe = Error,
        StartCopyingFailed = Error,
    }
}
