namespace Mobile.Domain.Chart.JsonObjects;

/// <summary>
/// An up arrow marker icon at one point.
/// </summary>
public class UpArrowDrawingJson : IconDrawingJson
{
}
