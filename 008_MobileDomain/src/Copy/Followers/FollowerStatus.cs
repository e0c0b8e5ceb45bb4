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
    }
}
