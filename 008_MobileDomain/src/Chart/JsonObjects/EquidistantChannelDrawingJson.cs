namespace Mobile.Domain.Chart.JsonObjects;

/// <summary>
/// An equidistant price channel: a base line between two points and a parallel line at a price distance.
/// </summary>
public class EquidistantChannelDrawingJson : MultiplePointsDrawingJson<EquidistantChannelDrawingParametersJson, Drawing2PointsJson>
{
}
