/*
 * Carries the two derived figures that UpdateCalculatedValues receives, estimated close price and
 * pips, and either can be null.
 */
namespace Mobile.Domain.Trading.Positions
{
    public interface IPositionCalculatedValues
    {
        decimal? EstimatedClosePrice { get; }
        decimal? Pips { get; }
    }
}
