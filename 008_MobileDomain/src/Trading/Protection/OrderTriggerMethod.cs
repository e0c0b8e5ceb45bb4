/*
 * Holds four real values, 0 to 3, each with aliases. Last and Side equal Trade, Bid equals
 * Opposite, DoubleSide and TwoTrade equal DoubleTrade, and LastTrade equals DoubleOpposite (3),
 * not Last (0).
 */
namespace Mobile.Domain.Trading.Protection
{
    public enum OrderTriggerMethod
    {
        Trade = 0,
        Opposite = 1,
        DoubleTrade = 2,
        DoubleOpposite = 3,
        Last = Trade,
        Side = Trade,
        DoubleSide = DoubleTrade,
        Bid = Opposite,
        LastTrade = DoubleOpposite,
        TwoTrade = DoubleTrade,
        TwoOpposite = DoubleOpposite,
    }
}
