/*
 * UI-thread value source yielding either the current bid or the current ask of the chart symbol,
 * chosen by the SpotPriceType passed at construction. Each UI-thread quote change only invalidates
 * the source, and the value is read again through CalculateValue. The value is null when there is
 * no symbol or the chosen quote is missing. Dispose unsubscribes before calling the base Dispose.
 */
using Mobile.Domain.Symbols;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Chart.Symbol;

namespace Mobile.ViewModels.Chart.ValueSources;

public class SpotPriceValueSource : UIThreadValueSourceBase<double?>, ISpotPriceValueSource
{
    private readonly IChartSymbolWrapper _chartSymbolWrapper;
    private readonly SpotPriceType _spotPriceType;

    public SpotPriceValueSource(SpotPriceType spotPriceType, IChartSymbolWrapper chartSymbolWrapper)
    {
        _chartSymbolWrapper = chartSymbolWrapper;
        _spotPriceType = spotPriceType;
        _chartSymbolWrapper.UIThreadQuotesChanged += OnUIThreadQuotesChanged;
    }

    /// <summary>
    /// A SpotPriceType other than Bid or Ask is not rejected at construction. It throws here, on
    /// the first value calculation.
    /// </summary>
    private double? GetSpot(IThreadSafeChartSymbol chartSymbol)
    {
        switch (_spotPriceType)
        {
            case SpotPriceType.Bid:
                return (double?)chartSymbol.Bid?.Value;
            case SpotPriceType.Ask:
                return (double?)chartSymbol.Ask?.Value;
            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    private void OnUIThreadQuotesChanged()
    {
        Invalidate();
    }

    /// <summary>
    /// Without a UI-thread symbol the source yields null instead of calling GetSpot.
    /// </summary>
    protected override double? CalculateValue()
    {
        if (_chartSymbolWrapper.UIThreadSymbol == null)
            return null;
        return GetSpot(_chartSymbolWrapper.UIThreadSymbol);
    }

    public override void Dispose()
    {
        _chartSymbolWrapper.UIThreadQuotesChanged -= OnUIThreadQuotesChanged;
        base.Dispose();
    }
}
