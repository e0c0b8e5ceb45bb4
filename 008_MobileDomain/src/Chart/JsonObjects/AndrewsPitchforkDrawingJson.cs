namespace Mobile.Domain.Chart.JsonObjects;

/// <summary>
/// An Andrews pitchfork over three points, with its levels.
/// </summary>
public class AndrewsPitchforkDrawingJson : MultiplePointsDrawingWithLevelsJson<CommonLineDrawingParametersJson, Drawing3PointsJson>
{
}
