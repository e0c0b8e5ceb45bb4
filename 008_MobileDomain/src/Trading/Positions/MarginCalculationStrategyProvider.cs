/*
 * Supplies the per-symbol margin strategy for the account's total margin calculation type and
 * rebuilds it after account changes. The constructor subscribes to the account info's update event
 * and Dispose unsubscribes. OnUpdated drops the cached strategy and raises Updated.
 */
using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain.Account;
using Mobile.Domain.Listeners;
using Mobile.Domain.Trade.Calculations;
using System;

namespace Mobile.Domain.Trading.Positions;

[Export(typeof(IMarginCalculationStrategyProvider), InstanceKind.SingleInstancePerDependency)]
public class MarginCalculationStrategyProvider : IMarginCalculationStrategyProvider, IDisposable, IUpdatedEventListener
{
    private readonly IMarginPerSymbolCalculationStrategyFactory _marginPerSymbolCalculationStrategyFactory;
    private readonly ITradingAccountInfoRepository _tradingAccountInfoRepository;
    private IMarginPerSymbolCalculationStrategy? _strategy;
    
    public MarginCalculationStrategyProvider(ITradingAccountInfoRepository tradingAccountInfoRepository, IMarginPerSymbolCalculationStrategyFactory marginPerSymbolCalculationStrategyFactory)
    {
        _tradingAccountInfoRepository = tradingAccountInfoRepository;
        _marginPerSymbolCalculationStrategyFactory = marginPerSymbolCalculationStrategyFactory;
        _tradingAccountInfoRepository.TradingAccountInfo.UpdatedEvent.AddListener(this, true);
    }
    
    /// <summary>
    /// Built lazily from the current margin calculation type on the first read, and again on the
    /// first read after each OnUpdated.
    /// </summary>
    public IMarginPerSymbolCalculationStrategy Strategy => _strategy ??= _marginPerSymbolCalculationStrategyFactory.Create(_tradingAccountInfoRepository.TradingAccountInfo.TotalMarginCalculationType);
    
    public event Action? Updated;

    public void OnUpdated()
    {
        // Cleared before raising Updated, so listeners that read Strategy get one built from the
        // updated type.
        _strategy = null;
        Updated.Raise();
    }

    public void Dispose()
    {
        _tradingAccountInfoRepository.TradingAccountInfo.UpdatedEvent.RemoveListener(this);
    }
}
