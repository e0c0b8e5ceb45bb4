namespace Mobile.Domain.Chart.JsonObjects;

/// <summary>
/// A triangle given by its three corners.
/// </summary>
public class TriangleDrawingJson : MultiplePointsDrawingJson<FillableDrawingParametersJson, Drawing3PointsJson>
{
}
