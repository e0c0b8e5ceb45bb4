/*
 * Computes account figures from plain numbers: active bonus, equity, free margin, margin level and
 * total used margin. Total margin groups margin entries by symbol and side, and an injected
 * per-symbol strategy combines each symbol's buy and sell totals. The result is rounded to the
 * deposit digit count, which is read from the value source on every call.
 */
using Core.Container;
using Mobile.Domain.Trade.Calculations;
using Mobile.Domain.Traders;
using Mobile.Domain.ValueSources;

namespace Mobile.Domain.Trading;

[Export(typeof(IMarginCalculationService))]
public sealed class MarginCalculationService : IMarginCalculationService
{
    private readonly IDepositAssetDigitsEagerValueSource _depositAssetDigitsEagerValueSource;

    public MarginCalculationService(
        IDepositAssetDigitsEagerValueSource depositAssetDigitsEagerValueSource)
    {
        _depositAssetDigitsEagerValueSource = depositAssetDigitsEagerValueSource;
    }
    
    /// <summary>
    /// Clamps the bonus to the range from zero to cash equity. For example, cash equity 50 with a
    /// bonus of 80 gives 50, and any negative cash equity gives 0.
    /// </summary>
    public decimal CalculateActiveBonus(decimal cashEquity, decimal totalBonus)
    {
        return Math.Max(0, Math.Min(cashEquity, totalBonus));
    }
    
    public decimal CalculateFreeMargin(decimal equity, decimal margin)
    {
        return equity - margin;
    }
    
    public decimal CalculateEquity(decimal cashEquity, decimal activeBonus)
    {
        return cashEquity + activeBonus;
    }
    
    public decimal CalculateMargin(IEnumerable<IMarginInfo> margins, IMarginPerSymbolCalculationStrategy strategy)
    {
        return CalculateMarginInternal(margins, strategy);
    }

    /// <summary>
    /// Returns null rather than dividing when margin is zero. Otherwise it gives a percentage, so
    /// equity 500 over margin 200 gives 250.
    /// </summary>
    public decimal? CalculateMarginLevel(decimal equityWithoutClosingCommissions, decimal margin)
    {
        return margin == decimal.Zero 
            ? null 
            : equityWithoutClosingCommissions / margin * 100m;
    }
    
    private decimal CalculateMarginInternal(
        IEnumerable<IMarginInfo> margins,
        IMarginPerSymbolCalculationStrategy marginPerSymbolCalculationStrategy)
    {
        var result = default(decimal);

        var marginsBuyPerSymbol = new Dictionary<string, decimal>();
        var marginsSellPerSymbol = new Dictionary<string, decimal>();

        foreach (var marginInfo in margins)
        {
            // Any side other than Sell is grouped with the buys.
            var perSymbol = marginInfo.TradeSide == TradeSide.Sell
                ? marginsSellPerSymbol
                : marginsBuyPerSymbol;

            var symbolName = marginInfo.SymbolName;
            if (perSymbol.ContainsKey(symbolName))
            {
                perSymbol[symbolName] += marginInfo.UsedMargin;
            }
            else
            {
                perSymbol[symbolName] = marginInfo.UsedMargin;
            }
        }

        foreach (var marginPerSymbol in marginsBuyPerSymbol)
        {
            var symbolName = marginPerSymbol.Key;
            var buyMargin = marginPerSymbol.Value;

            // A symbol that has both sides goes to the strategy once and is then removed from the
            // sells. For example, buys of 10 and 5 and a sell of 8 on one symbol give
            // Calculate(15, 8).
            if (marginsSellPerSymbol.TryGetValue(symbolName, out var sellMargin))
            {
                result += marginPerSymbolCalculationStrategy.Calculate(buyMargin, sellMargin);
                marginsSellPerSymbol.Remove(symbolName);
            }
            else
            {
                result += buyMargin;
            }
        }
        
        // Adds only the sells that had no buy on the same symbol. An empty input yields 0.
        result += marginsSellPerSymbol.Values.Sum();
        
        // Math.Round on decimal rounds midpoints to even.
        return Math.Round(result, _depositAssetDigitsEagerValueSource.Value);
    }
}
