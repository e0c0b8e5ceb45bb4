/*
 * Holds market order parameters tied to an existing position, with an optional tolerance flag.
 * ToString appends both of these to the base description.
 */
using Mobile.Domain.Sizes;
using Mobile.Domain.Symbols;
using Mobile.Domain.Traders;
using Mobile.Domain.Trading.Positions;

namespace Mobile.Domain.Trading.Parameters
{
  public class PositionMarketOrderParameter : MarketOrderParameterBase
  {
    public PositionMarketOrderParameter(string methodName, TradeSide tradeSide, ISymbol symbol, Size size, IPosition position, VwapCalculationMode vwapCalculationMode)
      : base(methodName, tradeSide, symbol, size, vwapCalculationMode)
    {
      Position = position;
    }

    public IPosition Position { get; }

    /// <summary>
    /// Null means no tolerance choice was given, which is kept distinct from false.
    /// </summary>
    public bool? CheckTolerance { get; set; }

    public override string ToString()
    {
      return $"{base.ToString()}, CheckTolerance: {CheckTolerance}, Position: {Position}";
    }
  }
}
