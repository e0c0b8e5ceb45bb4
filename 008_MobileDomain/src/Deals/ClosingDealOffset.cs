/*
 * Immutable record of one deal that offsets a closing deal: its id, filled volume, execution time
 * and execution price, built by DealOffsetsExtensions from IOffset data.
 */
using System;

namespace Mobile.Domain.Deals
{
    public class ClosingDealOffset : IClosingDealOffset
    {
        public ClosingDealOffset(long dealId, decimal filledVolume, DateTime executionTime, decimal executionPrice)
        {
            DealId = dealId;
            FilledVolume = filledVolume;
            ExecutionTime = executionTime;
            ExecutionPrice = executionPrice;
        }

        public long DealId { get; }

        public decimal FilledVolume { get; }

        public DateTime ExecutionTime { get; }

        public decimal ExecutionPrice { get; }
    }
}
