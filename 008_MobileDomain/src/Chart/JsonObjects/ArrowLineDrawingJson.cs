namespace Mobile.Domain.Chart.JsonObjects;

/// <summary>
/// An arrow line from its first point to its second.
/// </summary>
public class ArrowLineDrawingJson : MultiplePointsDrawingJson<CommonTrendLineParametersJson, Drawing2PointsJson>
{
}
