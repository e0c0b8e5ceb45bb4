namespace Mobile.Domain.Chart.JsonObjects;

/// <summary>
/// A rectangle given by two opposite corners.
/// </summary>
public class RectangleDrawingJson : MultiplePointsDrawingJson<FillableDrawingParametersJson, Drawing2PointsJson>
{
}
