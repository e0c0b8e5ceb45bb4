/*
 * One tick value paired with its DateTime.
 */
using System;

namespace Mobile.Domain.TickData
{
    public interface ITickData
    {
        DateTime DateTime { get; }

        decimal Tick { get; }
    }
}
