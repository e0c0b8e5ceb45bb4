/*
 * UI-side drawing kinds, from Beam (0) to RiskReward (15), with a single Pitchfork where
 * DrawingType has three pitchfork kinds. The aliases share values; for example, TrendLines equals
 * Beam (0) and TextDrawing equals Text (3), so casting either name gives the same integer.
 */
namespace Mobile.Domain.Drawings
{
    public enum UIThreadDrawingType : int
    {
        Beam,
        FibonacciRetracement,
        Rectangle,
        Text,
        Ellipse,
        VerticalLine,
        EquidistantPriceChannel,
        HorizontalLine,
        ArrowLine,
        Triangle,
        Pitchfork,
        FibonacciArc,
        FibonacciExpansion,
        FibonacciTimezones,
        FibonacciFan, 
        RiskReward,

        /// <summary>
        /// Other names of the members above, as some callers spell them.
        /// </summary>
        FibonacciTimeZone = FibonacciTimezones,
        TextDrawing = Text,
        VericalLine = VerticalLine,
        TrendLines = Beam,
        UiThreadArrowLine = ArrowLine
    }
}
