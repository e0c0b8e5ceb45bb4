/*
 * One calculated result: the buy and sell margin for one volume or stake.
 */
namespace Mobile.Infrastructure.Margin
{
    public struct ExpectedMarginResponse
    {
        public decimal BuyMargin { get; set; }

        public decimal SellMargin { get; set; }

        public decimal VolumeOrStake { get; set; }
    }
}
