/*
 * Keeps an eagerly updated count of decimal digits for the deposit asset. It listens to the asset
 * provider's readiness changes and re-reads the digits whenever the provider is ready. Invalidated
 * subscribers and InvalidatedEvent listeners are notified only when the number actually changes.
 * Until the provider is first ready the value is DefaultAssetDigits, and if the provider later
 * stops being ready the last known digits are kept.
 */
using Core.Container;
using Core.Tools.Extensions;
using System;
using Mobile.Domain.Extensions;
using Mobile.Domain.ReferenceCounter;
using Mobile.Domain.Application.Events;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Assets.DepositAsset;

namespace Mobile.Domain.ValueSources;

[Export(typeof(IDepositAssetDigitsEagerValueSource))]
public sealed class DepositAssetDigitsEagerValueSource : IDepositAssetDigitsEagerValueSource
{
    public const int DefaultAssetDigits = 2;

    private readonly IDepositAssetProvider _depositAssetProvider;
    private readonly IIsReadyChangedListener _isReadyChangedEventListener;
    private readonly Event<IInvalidatedEventListener> _invalidatedEvent = new();
    /// <summary>
    /// Starts at 2 and stays there until the provider is first ready.
    /// </summary>
    private int _value = DefaultAssetDigits;

    public DepositAssetDigitsEagerValueSource(IDepositAssetProvider depositAssetProvider)
    {
        _depositAssetProvider = depositAssetProvider;
        _isReadyChangedEventListener = new IsReadyChangedEventListener(OnDepositAssetProviderIsReadyChanged);
        // Registered before the explicit recalculation below. Both paths pass through the change
        // check, so recalculating an unchanged count raises nothing.
        _depositAssetProvider.IsReadyChangedEvent.AddListener(_isReadyChangedEventListener, fireOnAdd: true);
        RecalculateValue();
    }

    public int Value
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

    public event Action Invalidated;

    private void OnDepositAssetProviderIsReadyChanged(IReadyStatusProvider provider)
    {
        RecalculateValue();
    }

    private void RaiseInvalidated()
    {
        Invalidated.Raise();
        _invalidatedEvent.ForEachListener(static listener => listener.OnInvalidated());
    }

    private void RecalculateValue()
    {
        if (_depositAssetProvider.IsNotReady())
        {
            return;
        }
        
        Value = _depositAssetProvider.DepositAsset.Info.Digits;
    }

    public void Dispose()
    {
        _depositAssetProvider.IsReadyChangedEvent.RemoveListener(_isReadyChangedEventListener);
    }
}
