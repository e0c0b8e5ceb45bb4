namespace Mobile.Domain.Chart.JsonObjects;

/// <summary>
/// A diamond marker icon at one point.
/// </summary>
public class DiamondDrawingJson : IconDrawingJson
{
}
