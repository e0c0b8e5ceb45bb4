using System;
using Mobile.Domain.Trading;

namespace Mobile.Domain.Context;

/// <summary>
/// The entry price of the trade a protection belongs to, kept current while the context lives. A
/// chart may set a price of its own (e.g. while the entry line is dragged); the next update of the
/// trade replaces it.
/// </summary>
public interface IEntryPriceContextDisposable : IContext<EntryPrice>, IDisposable
{
}
