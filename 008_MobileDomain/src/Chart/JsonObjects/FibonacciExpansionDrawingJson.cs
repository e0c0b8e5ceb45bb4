namespace Mobile.Domain.Chart.JsonObjects;

/// <summary>
/// A Fibonacci expansion over three points, with its levels.
/// </summary>
public class FibonacciExpansionDrawingJson : MultiplePointsDrawingWithLevelsJson<FibonacciDrawingParametersJson, Drawing3PointsJson>
{
}
