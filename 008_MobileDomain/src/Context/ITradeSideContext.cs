using System;
using Mobile.Domain.Traders;

namespace Mobile.Domain.Context;

/// <summary>
/// The trade side of a protection, kept in step with the protection's updates.
/// </summary>
public interface ITradeSideContext : IContext<TradeSide>, IDisposable
{
    TradeSide Value { get; set; }

    event Action? ValueChanged;
}
