/*
 * Exposes the current Bbsp target's direction, target price and pivot price as trading data, and
 * forwards both target replacement and target update from the context as one Changed event until
 * disposed.
 */
using System;
using Core.Tools.Extensions;
using Mobile.Domain.Trading.Signals.Bbsp;
using Mobile.Domain.Trading.Signals;
using Mobile.Domain.Traders;
using Mobile.ViewModels.Chart.Targets.Common.Context;
using Mobile.ViewModels.Chart.Targets.Common.Trade.DataProvider;

namespace Mobile.ViewModels.Chart.Targets.Bbsp.Trade.DataProvider;

public class BbspTargetTradingDataProvider : ITargetTradingDataProvider, IDisposable
{
    private readonly ITargetContext<IBbspTarget> _targetContext;

    public BbspTargetTradingDataProvider(ITargetContext<IBbspTarget> targetContext)
    {
        _targetContext = targetContext;
        _targetContext.TargetChanged += RaiseChanged;
        _targetContext.TargetUpdated += RaiseChanged;
    }

    private IBbspTarget? Target => _targetContext.Target;

    /// <summary>
    /// Only the two Lorentzian directions count; any other direction, or a missing target or data,
    /// gives null.
    /// </summary>
    public bool? IsRising => Target?.Data?.Direction switch
    {
        TargetDirection.LorentzianUp => true,
        TargetDirection.LorentzianDown => false,
        _ => null as bool?
    };

    public decimal? TargetPrice => Target?.Data?.Target;

    public decimal? PivotPrice => Target?.Data?.Pivot;

    /// <summary>
    /// Follows IsRising, so an unknown direction gives no trade side.
    /// </summary>
    public TradeSide? TradeSide => IsRising switch
    {
        true => Domain.Traders.TradeSide.Buy,
        false => Domain.Traders.TradeSide.Sell,
        _ => null
    };

    public event Action? Changed;

    private void RaiseChanged()
    {
        Changed.Raise();
    }

    public void Dispose()
    {
        // Detaches both handlers so the context stops raising Changed here.
        _targetContext.TargetChanged -= RaiseChanged;
        _targetContext.TargetUpdated -= RaiseChanged;
    }
}
