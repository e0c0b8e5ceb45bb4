/*
 * Immutable analytic event for a restarted copy, holding provider, follower and account figures
 * that are fixed once the constructor runs.
 */
namespace Mobile.Domain.Analytic.Events.Copy;

public sealed record CopyingRestartedEvent : IAnalyticEvent
{
    /// <summary>
    /// Stores each argument unchanged with no validation, so a null depositCurrency or a negative
    /// roi is kept as given.
    /// </summary>
    public CopyingRestartedEvent(
        long strategyProviderId,
        decimal roi,
        decimal leverage,
        string depositCurrency,
        bool isLive,
        decimal equityInFollowerCurrency,
        DateTime creationUtcTime,
        long followerId)
    {
        StrategyProviderId = strategyProviderId;
        Roi = roi;
        Leverage = leverage;
        DepositCurrency = depositCurrency;
        IsLive = isLive;
        EquityInFollowerCurrency = equityInFollowerCurrency;
        CreationUtcTime = creationUtcTime;
        FollowerId = followerId;
    }

    public long StrategyProviderId { get; }

    public decimal Roi { get; }

    public decimal Leverage { get; }

    public string DepositCurrency { get; }

    public bool IsLive { get; }

    public decimal EquityInFollowerCurrency { get; }

    /// <summary>
    /// The DateTime kind is neither checked nor converted; the value is kept exactly as supplied.
    /// </summary>
    public DateTime CreationUtcTime { get; }

    public long FollowerId { get; }
}
