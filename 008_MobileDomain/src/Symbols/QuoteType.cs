/*
 * Bit flags for quote kinds that combine with bitwise OR. For example, Bid | Ask is 3, and All is
 * 31.
 */
using System;

namespace Mobile.Domain.Symbols
{
    [Flags]
    public enum QuoteType
    {
        Bid = 1 << 0,
        Ask = 1 << 1,
        High = 1 << 2,
        Low = 1 << 3,
        Open = 1 << 4,
        All = Bid | Ask | High | Low | Open,
    }
}
