namespace Mobile.Domain.Chart.JsonObjects;

/// <summary>
/// Fibonacci arcs between two points, with their levels.
/// </summary>
public class FibonacciArcDrawingJson : MultiplePointsDrawingWithLevelsJson<CommonLineDrawingParametersJson, Drawing2PointsJson>
{
}
