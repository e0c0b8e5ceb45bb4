/*
 * Observable order size holder that also exposes a runtime id and a default order size group.
 */
using System;
using Mobile.Domain.Sizes;

namespace Mobile.Domain.Context
{
    public interface ISizeContext
    {
        Size Value { get; set; }
        long RuntimeId { get; }
        DefaultOrderSizeGroup Group { get; }
        event Action ValueChanged;
    }
}
