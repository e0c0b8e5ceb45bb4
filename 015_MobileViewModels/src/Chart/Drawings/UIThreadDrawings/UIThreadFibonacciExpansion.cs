/*
 * A UI-thread Fibonacci expansion defined by three points, A, B and C, taken in constructor order.
 */
using Mobile.Domain.Drawings.FibonacciExpansion;
using Mobile.Domain.Drawings;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;

public sealed class UIThreadFibonacciExpansion : UIThreadDrawingBase, IUIThreadFibonacciExpansion
{
    public UIThreadFibonacciExpansion(string drawingId, string? originalDrawingId, IPoint aPoint, IPoint bPoint, IPoint cPoint, bool isPrototype)
        : base(drawingId, originalDrawingId, UIThreadDrawingType.FibonacciExpansion, isPrototype)
    {
        APoint = aPoint;
        BPoint = bPoint;
        CPoint = cPoint;
    }

    /// <summary>
    /// ShowPrices is false until set.
    /// </summary>
    public bool ShowPrices { get; set; }
    public IPoint APoint { get; set; }
    public IPoint BPoint { get; set; }
    public IPoint CPoint { get; set; }
    /// <summary>
    /// Levels is an empty array, not null, until it is replaced.
    /// </summary>
    public UIThreadDrawingLevel[] Levels { get; set; } = [];
}
