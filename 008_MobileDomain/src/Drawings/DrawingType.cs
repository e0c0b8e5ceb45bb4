/*
 * Drawing kinds from HorizontalLine (0) to RiskReward (28), with no aliases. This enum lists three
 * pitchfork kinds, where UIThreadDrawingType has a single Pitchfork.
 */
namespace Mobile.Domain.Drawings
{
    public enum DrawingType : int
    {
        HorizontalLine,
        VerticalLine,
        TrendLine, 
        RayLine,
        FibonacciRetracement,
        FibonacciExpansion,
        EquidistantChannel,
        Rectangle,
        Text,
        Ellipse,
        ArrowLine,
        Triangle,
        AndrewsPitchfork,
        SchiffPitchfork,
        ModifiedSchiffPitchfork,
        FibonacciArc,
        FibonacciTimezones,
        FibonacciFan,
        UpArrow,
        DownArrow,
        Circle,
        Square,
        Diamond,
        Star,
        UpTriangle,
        DownTriangle,
        PencilWeb, 
        PencilDesktop,
        RiskReward
    }
}
