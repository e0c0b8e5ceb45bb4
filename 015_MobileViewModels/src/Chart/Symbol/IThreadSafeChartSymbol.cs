/*
 * Declares mutable digits info and nullable bid and ask quotes for a chart symbol.
 */
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Quotes;

namespace Mobile.ViewModels.Chart.Symbol;

public interface IThreadSafeChartSymbol
{
    DigitsInfo DigitsInfo { get; set; }
    Quote? Bid { get; set; }
    Quote? Ask { get; set; }
}
