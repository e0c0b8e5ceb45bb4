/*
 * Checks synchronously whether a symbol id is subscribed, and raises an event that carries symbol
 * ids as a sequence.
 */
using System;
using System.Collections.Generic;

namespace Mobile.Domain.Symbols
{
    public interface IIsSymbolSubscribedProvider
    {
        bool IsSubscribed(long symbolId);
        event Action<IEnumerable<long>> Subscribed;
    }
}
