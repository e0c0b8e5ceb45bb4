namespace Mobile.Domain.Chart.JsonObjects;

/// <summary>
/// A square marker icon at one point.
/// </summary>
public class SquareDrawingJson : IconDrawingJson
{
}
