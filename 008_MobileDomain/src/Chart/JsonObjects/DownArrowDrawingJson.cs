namespace Mobile.Domain.Chart.JsonObjects;

/// <summary>
/// A down arrow marker icon at one point.
/// </summary>
public class DownArrowDrawingJson : IconDrawingJson
{
}
