namespace Mobile.Domain.Chart.JsonObjects;

/// <summary>
/// Fibonacci time zones between two points, with their levels.
/// </summary>
public class FibonacciTimezonesDrawingJson : MultiplePointsDrawingWithLevelsJson<CommonLineDrawingParametersJson, Drawing2PointsJson>
{
}
