/*
 * Holds market order parameters for reversing a position. They carry the position being reversed
 * and an optional tolerance flag, and both appear in ToString.
 */
using Mobile.Domain.Sizes;
using Mobile.Domain.Symbols;
using Mobile.Domain.Traders;
using Mobile.Domain.Trading.Positions;

namespace Mobile.Domain.Trading.Parameters
{
  public class ReverseMarketOrderParameter : MarketOrderParameterBase
  {
    public ReverseMarketOrderParameter(string methodName, TradeSide tradeSide, ISymbol symbolModel, Size size, IPosition position, VwapCalculationMode vwapCalculationMode)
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
