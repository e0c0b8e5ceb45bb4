using System;
using Core.Tools.Extensions;
using Mobile.Domain.Protection;
using Mobile.Domain.TestInstrumentation;

namespace Mobile.Domain.Context;

/// <summary>
/// Follows the protection's EntryPrice: re-read on every Updated of the protection, ValueChanged
/// only when it actually changed.
/// </summary>
public sealed class EntryPriceContextDisposable : MemoryTrackingObject, IEntryPriceContextDisposable
{
    private readonly IProtection _protection;
    private decimal _value;

    public EntryPriceContextDisposable(IProtection protection)
    {
        _protection = protection;
        _value = protection.EntryPrice;
        _protection.Updated += OnProtectionUpdated;
    }

    public decimal Value => _value;

    public event Action? ValueChanged;

    private void OnProtectionUpdated()
    {
        var value = _protection.EntryPrice;
        if (_value == value)
        {
            return;
        }

        _value = value;
        ValueChanged.Raise();
    }

    public void Dispose()
    {
        _protection.Updated -= OnProtectionUpdated;
    }
}
