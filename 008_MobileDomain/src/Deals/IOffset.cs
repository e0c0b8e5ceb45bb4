/*
 * One offset entry: deal id, decimal volume, execution time and an execution price typed as
 * double.
 */
using System;

namespace Mobile.Domain.Deals
{
    public interface IOffset
    {
        long DealId { get; }
        decimal Volume { get; }
        double ExecutionPrice { get; }
        DateTime ExecutionTime { get; }
    }
}
