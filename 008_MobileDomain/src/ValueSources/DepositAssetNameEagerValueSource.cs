/*
 * Keeps an eagerly updated display name for the deposit asset, recomputed on each readiness change
 * of the asset provider. The name is the asset's DisplayName while the provider is ready and null
 * otherwise, so it starts null and returns to null whenever readiness is lost. Subscribers of
 * Invalidated and of InvalidatedEvent are notified only when the name changes, with Invalidated
 * raised first.
 */
using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain.ReferenceCounter;
using Mobile.Domain.Application.Events;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Assets.DepositAsset;
using System;

namespace Mobile.Domain.ValueSources;

[Export(typeof(IDepositAssetNameEagerValueSource))]
public sealed class DepositAssetNameEagerValueSource : IDepositAssetNameEagerValueSource
{
    private readonly IDepositAssetProvider _depositAssetProvider;
    private readonly IIsReadyChangedListener _isReadyChangedEventListener;
    private readonly Event<IInvalidatedEventListener> _invalidatedEvent = new();
    private string? _value;

    public DepositAssetNameEagerValueSource(IDepositAssetProvider depositAssetProvider)
    {
        _depositAssetProvider = depositAssetProvider;
        _isReadyChangedEventListener = new IsReadyChangedEventListener(OnDepositAssetProviderIsReadyChanged);
        // Subscribed before the explicit recalculation, which sets the name from the current
        // readiness.
        _depositAssetProvider.IsReadyChangedEvent.AddListener(_isReadyChangedEventListener, fireOnAdd: true);
        RecalculateValue();
    }

    public string? Value
    {
        get => _value;
        private set
        {
            // String == compares contents, so a provider that reports the same name again raises
            // nothing.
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
        if (_depositAssetProvider.IsReady)
        {
            Value = _depositAssetProvider.DepositAsset.DisplayName;
            return;
        }

        Value = null;
    }

    public void Dispose()
    {
        // Only unsubscribes; the current name is left as it is.
        _depositAssetProvider.IsReadyChangedEvent.RemoveListener(_isReadyChangedEventListener);
    }
}
