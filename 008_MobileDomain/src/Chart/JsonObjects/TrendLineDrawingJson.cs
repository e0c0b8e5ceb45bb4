namespace Mobile.Domain.Chart.JsonObjects;

/// <summary>
/// A trend line between two points.
/// </summary>
public class TrendLineDrawingJson : MultiplePointsDrawingJson<CommonTrendLineParametersJson, Drawing2PointsJson>
{
}
