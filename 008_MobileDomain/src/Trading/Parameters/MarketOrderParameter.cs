/*
 * Holds plain market order parameters: the shared base fields plus an optional tolerance flag,
 * which ToString appends to the base text.
 */
using Mobile.Domain.Sizes;
using Mobile.Domain.Symbols;
using Mobile.Domain.Traders;

namespace Mobile.Domain.Trading.Parameters
{
  public class MarketOrderParameter : MarketOrderParameterBase
  {
    public MarketOrderParameter(string methodName, TradeSide tradeSide, ISymbol symbolModel, Size size, VwapCalculationMode vwapCalculationMode)
      : base(methodName, tradeSide, symbolModel, size, vwapCalculationMode)
    {
    }

    public bool? CheckTolerance { get; set; }

    public override string ToString()
    {
      return $"{base.ToString()}, CheckTolerance: {CheckTolerance}";
    }
  }
}
