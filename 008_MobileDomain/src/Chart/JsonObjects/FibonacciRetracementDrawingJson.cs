namespace Mobile.Domain.Chart.JsonObjects;

/// <summary>
/// A Fibonacci retracement between two points, with its levels.
/// </summary>
public class FibonacciRetracementDrawingJson : MultiplePointsDrawingWithLevelsJson<FibonacciDrawingParametersJson, Drawing2PointsJson>
{
}
