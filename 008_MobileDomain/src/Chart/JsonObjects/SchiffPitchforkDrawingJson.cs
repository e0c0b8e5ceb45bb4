namespace Mobile.Domain.Chart.JsonObjects;

/// <summary>
/// A Schiff pitchfork over three points, with its levels.
/// </summary>
public class SchiffPitchforkDrawingJson : MultiplePointsDrawingWithLevelsJson<CommonLineDrawingParametersJson, Drawing3PointsJson>
{
}
