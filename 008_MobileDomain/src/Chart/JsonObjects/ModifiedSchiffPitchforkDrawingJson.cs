namespace Mobile.Domain.Chart.JsonObjects;

/// <summary>
/// A modified Schiff pitchfork over three points, with its levels.
/// </summary>
public class ModifiedSchiffPitchforkDrawingJson : MultiplePointsDrawingWithLevelsJson<CommonLineDrawingParametersJson, Drawing3PointsJson>
{
}
