/*
 * Immutable analytics record for copying stopped; it carries equity in follower currency where the
 * started record carries an amount.
 */
using System;

namespace Mobile.Domain.Analytic.Events.Copy;

public sealed record CopyingStoppedEvent(long StrategyProviderId,
    DateTime CreationUtcTime,
    decimal Roi, decimal Leverage,
    string? DepositCurrency,
    bool IsLive,
    decimal EquityInFollowerCurrency,
    long FollowerId) : IAnalyticEvent;
