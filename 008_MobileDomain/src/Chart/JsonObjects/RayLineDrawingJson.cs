namespace Mobile.Domain.Chart.JsonObjects;

/// <summary>
/// A ray from its first point through its second.
/// </summary>
public class RayLineDrawingJson : MultiplePointsDrawingJson<CommonTrendLineParametersJson, Drawing2PointsJson>
{
}
