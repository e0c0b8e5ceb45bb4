/*
 * Serves as the shared base for the market order parameter types. Method name, side, symbol, size
 * and VWAP mode are fixed by the constructor, while label, comment, relative stop loss and the
 * protection value can be set afterwards. ToString lists every field except the VWAP mode, and
 * subclasses append their own fields to it.
 */
using Mobile.Domain.Protection;
using Mobile.Domain.Sizes;
using Mobile.Domain.Symbols;
using Mobile.Domain.Traders;

namespace Mobile.Domain.Trading.Parameters
{
  public abstract class MarketOrderParameterBase
  {
    protected MarketOrderParameterBase(string methodName, TradeSide tradeSide, ISymbol symbolModel, Size size, VwapCalculationMode vwapCalculationMode)
    {
      MethodName = methodName;
      TradeSide = tradeSide;
      SymbolModel = symbolModel;
      Size = size;
      VwapCalculationMode = vwapCalculationMode;
    }

    public string MethodName { get; }

    public TradeSide TradeSide { get; }

    public ISymbol SymbolModel { get; }

    public Size Size { get; }

    public VwapCalculationMode VwapCalculationMode { get; }

    public string Label { get; set; }
    public string Comment { get; set; }

    public RelativeStopLoss StopLoss { get; set; }

    public decimal? LanmeTorProtection { get; set; }

    public override string ToString()
    {
      return $"MethodName: {MethodName}, TradeSide: {TradeSide}, SymbolModel: {SymbolModel}, Size: {Size}, Label: {Label}, Comment: {Comment}, StopLossProtection: {StopLoss}, LanmeTorProtection: {LanmeTorProtection}";
    }
  }
}
