/*
 * Immutable analytics record for copying started, holding the strategy's figures and the amount in
 * follower currency.
 */
using System;

namespace Mobile.Domain.Analytic.Events.Copy;

public sealed record CopyingStartedEvent(long StrategyProviderId,
    System.DateTime CreationUtcTime,
    decimal Roi, decimal Leverage,
    string? DepositCurrency,
    bool IsLive,
    decimal AmountInFollowerCurrency,
    long FollowerId) : IAnalyticEvent
{
}
