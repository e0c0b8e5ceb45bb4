/*
 * Unlike the copying started and stopped records, DepositCurrency here is declared non-nullable.
 */
using System;

namespace Mobile.Domain.Analytic.Events.Copy;

public sealed record StartCopyingOpenedEvent(long StrategyProviderId,
    DateTime CreationUtcTime,
    decimal Roi, decimal Leverage,
    string DepositCurrency,
    bool IsLive) : IAnalyticEvent;
