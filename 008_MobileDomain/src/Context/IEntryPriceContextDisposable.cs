using System;

namespace Mobile.Domain.Context;

/// <summary>
/// The entry price of the trade a protection belongs to, kept current while the context lives.
/// </summary>
public interface IEntryPriceContextDisposable : IDisposable
{
    decimal Value { get; }

    event Action? ValueChanged;
}
