namespace Mobile.Domain.Chart.JsonObjects;

/// <summary>
/// A circle marker icon at one point.
/// </summary>
public class CircleDrawingJson : IconDrawingJson
{
}
