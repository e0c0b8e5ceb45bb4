/*
 * Holds market order parameters that also carry the related position and an optional tolerance
 * flag. ToString appends both of these to the base description.
 */
using Mobile.Domain.Sizes;
using Mobile.Domain.Symbols;
using Mobile.Domain.Traders;
using Mobile.Domain.Trading.Positions;

namespace Mobile.Domain.Trading.Parameters
{
  public class DoubleMarketOrderParameter : MarketOrderParameterBase
  {
    public DoubleMarketOrderParameter(string methodName, TradeSide tradeSide, ISymbol symbolModel, Size size, IPosition position, VwapCalculationMode vwapCalculationMode)
      : base(methodName, tradeSide, symbolModel, size, vwapCalculationMode)
    {
      Position = position;
    }

    public IPosition Position { get; }

    /// <summary>
    /// Null leaves the tolerance choice unset, which is distinct from an explicit false.
    /// </summary>
    public bool? CheckTolerance { get; set; }

    public override string ToString()
    {
      return $"{base.ToString()}, CheckTolerance: {CheckTolerance}, Position: {Position}";
    }
  }
}
