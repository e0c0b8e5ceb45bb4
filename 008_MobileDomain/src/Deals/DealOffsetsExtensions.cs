/*
 * Converts the Offsetting side of deal offsets into closing offset records.
 */
using System.Linq;

namespace Mobile.Domain.Deals
{
    public static class DealOffsetsExtensions
    {
        public static IClosingDealOffset[] IntoClosingDealOffsetArray(this IDealOffsets dealOffsets)
        {
            return dealOffsets.Offsetting.Select(CreateClosingDealOffset).ToArray();
        }

        private static IClosingDealOffset CreateClosingDealOffset(IOffset offset)
        {
            // Only Offsetting is read and OffsetBy is ignored; the double price is cast to
            // decimal.
            return new ClosingDealOffset(offset.DealId, offset.Volume, offset.ExecutionTime, (decimal)offset.ExecutionPrice);
        }
    }
}
