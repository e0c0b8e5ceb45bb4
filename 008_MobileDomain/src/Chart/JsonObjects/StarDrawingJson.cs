namespace Mobile.Domain.Chart.JsonObjects;

/// <summary>
/// A star marker icon at one point.
/// </summary>
public class StarDrawingJson : IconDrawingJson
{
}
