/*
 * Immutable pair of estimated close price and pips that Position.UpdateCalculatedValues applies; a
 * null close price makes it reset the position's profits.
 */
namespace Mobile.Domain.Trading.Positions
{
    public class PositionCalculatedValues : IPositionCalculatedValues
    {
        public PositionCalculatedValues(decimal? estimatedClosePrice, decimal? pips)
        {
            EstimatedClosePrice = estimatedClosePrice;
            Pips = pips;
        }

        public decimal? EstimatedClosePrice { get; }
        public decimal? Pips { get; }
    }
}
