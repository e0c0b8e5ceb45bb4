using Mobile.Domain.Connection;

namespace Mobile.Domain.Copy.Followers.CopyingManagement.StartCopying;

/// <summary>
/// Outcome of a start-copying request: on success the id of the new strategy follower, on failure
/// the error that stopped it.
/// </summary>
public sealed class StartCopyingResult
{
    private StartCopyingResult(bool succeed, long strategyFollowerId, Error? error)
    {
        Succeed = succeed;
        StrategyFollowerId = strategyFollowerId;
        Error = error;
    }

    public static StartCopyingResult Success(long strategyFollowerId) => new(true, strategyFollowerId, null);

    public static StartCopyingResult Failure(Error error) => new(false, 0, error);

    public bool Succeed { get; }

    /// <summary>
    /// 0 when the request failed.
    /// </summary>
    public long StrategyFollowerId { get; }

    /// <summary>
    /// Null when the request succeeded.
    /// </summary>
    public Error? Error { get; }
}
