namespace Mobile.Domain.Chart.JsonObjects;

/// <summary>
/// An up triangle marker icon at one point.
/// </summary>
public class UpTriangleDrawingJson : IconDrawingJson
{
}
