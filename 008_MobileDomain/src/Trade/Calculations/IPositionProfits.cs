/*
 * Holds a position's gross profit and two net variants, each possibly null.
 */
namespace Mobile.Domain.Trade.Calculations;

public interface IPositionProfits
{
    decimal? GrossProfit { get; }

    decimal? NetProfit { get; }

    decimal? NetProfitWithoutClosingCommissions { get; }
}
