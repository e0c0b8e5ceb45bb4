using System;
using Mobile.Domain.Application.Events;
using Mobile.Domain.Application.Ready;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.EntryPrices;

/// <summary>
/// Lets an entry price context be awaited like any ready status provider: it is ready once the
/// entry price has a value. Dispose detaches it from the context.
/// </summary>
public sealed class EntryPriceReadyStatusProviderWrapper : IReadyStatusProvider, IDisposable
{
    private readonly IEntryPriceContext _entryPriceContext;
    private readonly Event<IIsReadyChangedListener> _isReadyChangedEvent = new();
    private bool _isReady;

    public EntryPriceReadyStatusProviderWrapper(IEntryPriceContext entryPriceContext)
    {
        _entryPriceContext = entryPriceContext;
        _isReady = entryPriceContext.Value.Value.HasValue;
        _entryPriceContext.ValueChanged += OnEntryPriceChanged;
    }

    public bool IsReady => _isReady;

    public event Action IsReadyChanged;

    public IEvent<IIsReadyChangedListener> IsReadyChangedEvent => _isReadyChangedEvent;

    private void OnEntryPriceChanged()
    {
        var isReady = _entryPriceContext.Value.Value.HasValue;
        if (isReady == _isReady)
            return;

        _isReady = isReady;
        IsReadyChanged?.Invoke();
        _isReadyChangedEvent.ForEachListener(l => l.OnIsReadyChanged(this));
    }

    public void Dispose()
    {
        _entryPriceContext.ValueChanged -= OnEntryPriceChanged;
    }
}
