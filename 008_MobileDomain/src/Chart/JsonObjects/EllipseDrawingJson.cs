namespace Mobile.Domain.Chart.JsonObjects;

/// <summary>
/// An ellipse inscribed in the box given by two opposite corners.
/// </summary>
public class EllipseDrawingJson : MultiplePointsDrawingJson<FillableDrawingParametersJson, Drawing2PointsJson>
{
}
