using System;
using Core.Tools.Extensions;
using Mobile.Domain.Protection;
using Mobile.Domain.TestInstrumentation;
using Mobile.Domain.Trading;

namespace Mobile.Domain.Context;

/// <summary>
/// Follows the protection's EntryPrice: re-read on every Updated of the protection, ValueChanged
/// only when it actually changed. A value set from outside holds until the next update.
/// </summary>
public sealed class EntryPriceContextDisposable : MemoryTrackingObject, IEntryPriceContextDisposable
{
    private readonly IProtection _protection;
    private EntryPrice _value;

    public EntryPriceContextDisposable(IProtection protection)
    {
        _protection = protection;
        _value = new EntryPrice(protection.EntryPrice);
        _protection.Updated += OnProtectionUpdated;
    }

    public EntryPrice Value
    {
        get => _value;
        set
        {
            if (_value.Value == value.Value)
            {
                return;
            }

            _value = value;
            ValueChanged.Raise();
        }
    }

    public event Action? ValueChanged;

    private void OnProtectionUpdated()
    {
        Value = new EntryPrice(_protection.EntryPrice);
    }

    public void Dispose()
    {
        _protection.Updated -= OnProtectionUpdated;
    }
}
