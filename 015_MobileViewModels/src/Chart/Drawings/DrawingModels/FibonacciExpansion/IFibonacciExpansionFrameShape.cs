using Core.Tools.System;
using Mobile.Domain.Chart;
using Mobile.ViewModels.Chart.Drawings.Shapes;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.FibonacciExpansion;

/// <summary>
/// The A–B–C polyline of a Fibonacci expansion with the handle dot at each of its points.
/// </summary>
public interface IFibonacciExpansionFrameShape : IShape
{
    IDotShape ADotShape { get; }
    IDotShape BDotShape { get; }
    IDotShape CDotShape { get; }
    LineParameters LineParameters { get; set; }
    Argb Argb { get; }
}
