/*
 * Eagerly tracks whether the trading account is a limited-risk account. The instance registers
 * itself as an update listener on the account info and re-reads IsLimitedRisk on every update. It
 * raises Invalidated and then InvalidatedEvent listeners only when the flag flips. The value is
 * false before the first read.
 */
using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain.Account;
using Mobile.Domain.ReferenceCounter;
using Mobile.Domain.Application.Events;
using Mobile.Domain.Listeners;
using System;

namespace Mobile.Domain.ValueSources;

[Export(typeof(IIsLimitedRiskAccountEagerValueSource))]
public class IsLimitedRiskAccountEagerValueSource : IIsLimitedRiskAccountEagerValueSource, IUpdatedEventListener
{
    private readonly ITradingAccountInfoRepository _tradingAccountInfoRepository;
    private readonly Event<IInvalidatedEventListener> _invalidatedEvent = new();
    private bool _value;

    public IsLimitedRiskAccountEagerValueSource(
        ITradingAccountInfoRepository tradingAccountInfoRepository)
    {
        _tradingAccountInfoRepository = tradingAccountInfoRepository;
        // The listener is registered with a second argument of true and is followed by an explicit
        // recalculation. The change check keeps a repeated read of the same flag from notifying
        // twice.
        _tradingAccountInfoRepository.TradingAccountInfo.UpdatedEvent.AddListener(this, true);
        RecalculateValue();
    }

    public bool Value
    {
        get => _value;
        private set
        {
            if (_value == value)
            {
                return;
            }

            _value = value;
            RaiseInvalidated();
        }
    }

    public IEvent<IInvalidatedEventListener> InvalidatedEvent => _invalidatedEvent;
    public event Action? Invalidated;

    public void OnUpdated()
    {
        RecalculateValue();
    }

    private void RaiseInvalidated()
    {
        Invalidated.Raise();
        _invalidatedEvent.ForEachListener(static l => l.OnInvalidated());
    }

    private void RecalculateValue()
    {
        Value = _tradingAccountInfoRepository.TradingAccountInfo.IsLimitedRisk;
    }

    public void Dispose()
    {
        _tradingAccountInfoRepository.TradingAccountInfo.UpdatedEvent.RemoveListener(this);
    }
}
