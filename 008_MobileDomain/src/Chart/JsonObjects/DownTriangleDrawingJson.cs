namespace Mobile.Domain.Chart.JsonObjects;

/// <summary>
/// A down triangle marker icon at one point.
/// </summary>
public class DownTriangleDrawingJson : IconDrawingJson
{
}
