using System.Text.Json.Serialization;

namespace Mobile.Domain.Chart.JsonObjects;

/// <summary>
/// Distances of the risk and reward levels from the entry price, in pips. The top and bottom
/// points are rebuilt from them when the drawing is restored.
/// </summary>
public class RiskRewardDistancesJson
{
	[JsonPropertyName("risk")]
	public decimal? Risk { get; set; }

	[JsonPropertyName("reward")]
	public decimal? Reward { get; set; }
}
