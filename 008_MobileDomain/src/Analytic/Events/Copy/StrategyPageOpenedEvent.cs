/*
 * Captures a strategy provider's id, ROI, leverage, creation time, deposit currency and live flag
 * when its page opens, as an immutable record whose value equality covers all six fields.
 */
using System;

namespace Mobile.Domain.Analytic.Events.Copy;

public sealed record StrategyPageOpenedEvent: IAnalyticEvent
{
    private readonly long strategyProviderId;

    private readonly decimal roi;

    private readonly decimal leverage;

    private readonly DateTime creationUtcTime;
    
    private readonly string depositCurrency;
    
    private readonly bool isLive;

    /// <summary>
    /// Parameter order differs from field order: creationUtcTime comes second, before roi and
    /// leverage, so positional callers must pass it there; the order of the assignments below has
    /// no effect on the result.
    /// </summary>
    public StrategyPageOpenedEvent(
        long strategyProviderId,
        DateTime creationUtcTime,
        decimal roi,
        decimal leverage,
        string depositCurrency,
        bool isLive)
    {
        this.strategyProviderId = strategyProviderId;
        this.roi = roi;
        this.leverage = leverage;
        this.depositCurrency = depositCurrency;
        this.isLive = isLive;
        this.creationUtcTime = creationUtcTime;
    }

    public long StrategyProviderId => this.strategyProviderId;

    public decimal Roi => this.roi;

    public decimal Leverage => this.leverage;

    public DateTime CreationUtcTime => this.creationUtcTime;
    
    public string DepositCurrency => this.depositCurrency;
    
    public bool IsLive => this.isLive;
}
