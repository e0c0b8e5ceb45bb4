/*
 * Mirrors a protection's trade side. The constructor subscribes to the protection's Updated event
 * and copies the side at once. ValueChanged fires only when the side actually changes, and Dispose
 * detaches the handler.
 */
using System;
using Core.Tools.Extensions;
using Mobile.Domain.Protection;
using Mobile.Domain.TestInstrumentation;
using Mobile.Domain.Traders;

namespace Mobile.Domain.Context;

public sealed class TradeSideContext : MemoryTrackingObject, ITradeSideContext
{
    private readonly IProtection _protection;
    private TradeSide _tradeSide;

    public TradeSideContext(
        IProtection protection)
    {
        _protection = protection;
        _protection.Updated += Invalidate;

        // If the protection's initial side equals the default TradeSide, no ValueChanged is raised
        // here.
        Invalidate();
    }

    public event Action? ValueChanged;

    public TradeSide Value
    {
        get => _tradeSide;
        set
        {
            if (_tradeSide == value)
            {
                return;
            }

            _tradeSide = value;

            ValueChanged.Raise();
        }
    }

    private void Invalidate()
    {
        Value = _protection.TradeSide;
    }

    public void Dispose()
    {
        _protection.Updated -= Invalidate;
    }
}
