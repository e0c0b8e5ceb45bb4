/*
 * Holds market order parameters bounded by a slippage range. The range is given as a base price
 * and an allowance in pips, and both are fixed at construction.
 */
using Mobile.Domain.Sizes;
using Mobile.Domain.Symbols;
using Mobile.Domain.Traders;
using Mobile.Domain.Trading.Positions;

namespace Mobile.Domain.Trading.Parameters
{
  public class MarketRangeOrderParameter : MarketOrderParameterBase
  {
    public MarketRangeOrderParameter(string methodName, TradeSide tradeSide, ISymbol symbolModel, Size size, decimal baseSlippagePrice, decimal slippageInPips, VwapCalculationMode vwapCalculationMode)
      : base(methodName, tradeSide, symbolModel, size, vwapCalculationMode)
    {
      BaseSlippagePrice = baseSlippagePrice;
      SlippageInPips = slippageInPips;
    }

    public decimal BaseSlippagePrice { get; }
    public decimal SlippageInPips { get; }
    /// <summary>
    /// Unlike the other fields, Position can be set after construction, and ToString does not
    /// include it.
    /// </summary>
    public IPosition Position { get; set; }

    public override string ToString()
    {
      return $"{base.ToString()}, BaseSlippagePrice: {BaseSlippagePrice}, SlippageInPips: {SlippageInPips}";
    }
  }
}
