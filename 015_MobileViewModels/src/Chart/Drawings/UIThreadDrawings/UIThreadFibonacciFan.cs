/*
 * A UI-thread Fibonacci fan spanning a start point and an end point, with separate price and time
 * level sets.
 */
using Mobile.Domain.Drawings.FibonacciFan;
using Mobile.Domain.Drawings;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;

public sealed class UIThreadFibonacciFan : UIThreadDrawingBase, IUIThreadFibonacciFan
{
    public UIThreadFibonacciFan(string drawingId, string? originalDrawingId, IPoint startPoint, IPoint endPoint, bool isPrototype)
        : base(drawingId, originalDrawingId, UIThreadDrawingType.FibonacciFan, isPrototype)
    {
        StartPoint = startPoint;
        EndPoint = endPoint;
    }

    public IPoint StartPoint { get; set; }
    public IPoint EndPoint { get; set; }
    /// <summary>
    /// ShowPrices is false until assigned.
    /// </summary>
    public bool ShowPrices { get; set; }
    /// <summary>
    /// Both level arrays start empty rather than null and are replaced independently.
    /// </summary>
    public UIThreadDrawingLevel[] PriceLevels { get; set; } = [];
    public UIThreadDrawingLevel[] TimeLevels { get; set; } = [];
}
