using System.Text.Json.Serialization;

namespace Mobile.Domain.Chart.JsonObjects;

/// <summary>
/// A risk/reward drawing. pointA is the entry (middle left) point and pointB the middle right one;
/// the risk and reward levels are kept as pip distances from the entry.
/// </summary>
public class RiskRewardDrawingJson : MultiplePointsDrawingJson<RiskRewardDrawingParametersJson, Drawing2PointsJson>
{
	[JsonPropertyName("distances")]
	public RiskRewardDistancesJson? Distances { get; set; }
}
