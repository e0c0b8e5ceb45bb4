/*
 * Carries the figures of one position close as read-only values, from the executed volume and
 * profit to the closing deal and the reason. PositionProfitMonitor uses Position to find and drop
 * that position's tracked profits, so it must match the key the monitor stored when the position
 * was opened or listed.
 */
using Mobile.Domain.Sizes;

namespace Mobile.Domain.Trading.Positions
{
    public class PositionClosedArgs
    {
        public PositionClosedArgs(string cmdId, IPosition position, decimal entryPrice, decimal executedVolume, decimal profit, decimal commission, decimal swap,
            decimal quantity, IClosingDealDetails closingDealDetails, PositionCloseReason closeReason)
        {
            CmdId = cmdId;
            Position = position;
            EntryPrice = entryPrice;
            ExecutedVolume = executedVolume;
            Profit = profit;
            Commission = commission;
            Swap = swap;
            Quantity = quantity;
            ClosingDealDetails = closingDealDetails;
            CloseReason = closeReason;
        }

        public decimal EntryPrice { get; }
        public decimal ExecutedVolume { get; }
        public decimal Profit { get; }
        public decimal Commission { get; }
        public decimal Swap { get; }
        public decimal Quantity { get; }
        public IClosingDealDetails ClosingDealDetails { get; }
        public string CmdId { get; }
        public IPosition Position { get; }
        public PositionCloseReason CloseReason { get; }
    }
}
