/*
 * Mutable offset record; its double price becomes a decimal when it is converted into a
 * ClosingDealOffset.
 */
using System;

namespace Mobile.Domain.Deals
{
    public class Offset : IOffset
    {
        public long DealId { get; set; }

        public decimal Volume { get; set; }

        public double ExecutionPrice { get; set; }

        public DateTime ExecutionTime { get; set; }
    }
}
