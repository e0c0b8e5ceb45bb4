using System;
using Core.Tools.Application.Instrumentation;
using Core.Tools.Extensions;
using Mobile.Domain.Sizes;

namespace Mobile.Domain.Context;

/// <summary>
/// The size of an order being edited, with the default-size group it is remembered under.
/// ValueChanged is raised only when the size actually changes.
/// </summary>
public sealed class SizeContext : ISizeContext
{
    private Size _value;

    public SizeContext(Size value, DefaultOrderSizeGroup group)
    {
        _value = value;
        Group = group;
        RuntimeId = RuntimeIdProvider.GenerateId();
    }

    public long RuntimeId { get; }

    public DefaultOrderSizeGroup Group { get; }

    public Size Value
    {
        get => _value;
        set
        {
            if (Equals(_value, value))
            {
                return;
            }

            _value = value;
            ValueChanged.Raise();
        }
    }

    public event Action? ValueChanged;
}
