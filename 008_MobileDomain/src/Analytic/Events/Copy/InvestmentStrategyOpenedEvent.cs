/*
 * Only StrategyProviderId and StrategyDeleted are required; every other figure defaults to null,
 * so callers may leave them out.
 */
using System;

namespace Mobile.Domain.Analytic.Events.Copy;

public sealed record InvestmentStrategyOpenedEvent(long StrategyProviderId,
    bool StrategyDeleted,
    DateTime? CreationUtcTime = null,
    decimal? Roi = null,
    decimal? Leverage = null,
    string? DepositCurrency = null,
    bool? IsLive = null,
    decimal? EquityInFollowerCurrency = null) : IAnalyticEvent
{
}
