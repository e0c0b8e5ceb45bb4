/*
 * A JSON data object for one risk/reward drawing. Both colours pass through ArgbJsonConverter, so
 * an unreadable colour becomes null instead of causing an error. Every enum property is stored by
 * member name through JsonStringEnumConverter, and the risk and reward groups mirror each other
 * field for field.
 */
using System.Text.Json.Serialization;
using Core.Tools.System;
using Mobile.Domain.Chart.JsonConverters;
using Mobile.Domain.Drawings.Magnet;
using Mobile.Domain.Drawings.RiskReward;
using Mobile.Domain.Traders;

namespace Mobile.Domain.Chart.JsonObjects;

/// <summary>
/// Parameters of a risk/reward drawing: the style of each side (opacities are separate percentages,
/// not folded into the colours) and the order the drawing describes.
/// </summary>
public class RiskRewardDrawingParametersJson
{
	[JsonPropertyName("riskColor")]
	[JsonConverter(typeof(ArgbJsonConverter))]
	public Argb? RiskColor { get; set; }

	[JsonPropertyName("riskWidth")]
	public int? RiskWidth { get; set; }

	/// <summary>
	/// Stored as the member name, so renaming a StrokeType member changes the JSON, and a name the
	/// enum no longer has fails to read.
	/// </summary>
	[JsonPropertyName("riskStroke")]
	[JsonConverter(typeof(JsonStringEnumConverter))]
	public StrokeType RiskStroke { get; set; }

	/// <summary>
	/// An int kept apart from RiskColor's alpha byte; nothing in this class limits its range.
	/// </summary>
	[JsonPropertyName("riskOpacity")]
	public int RiskOpacity { get; set; }

	[JsonPropertyName("rewardColor")]
	[JsonConverter(typeof(ArgbJsonConverter))]
	public Argb? RewardColor { get; set; }

	[JsonPropertyName("rewardWidth")]
	public int? RewardWidth { get; set; }

	[JsonPropertyName("rewardStroke")]
	[JsonConverter(typeof(JsonStringEnumConverter))]
	public StrokeType RewardStroke { get; set; }

	[JsonPropertyName("rewardOpacity")]
	public int RewardOpacity { get; set; }

	[JsonPropertyName("calculationMode")]
	[JsonConverter(typeof(JsonStringEnumConverter))]
	public RiskRewardCalculationMode CalculationMode { get; set; }

	[JsonPropertyName("tradeSide")]
	[JsonConverter(typeof(JsonStringEnumConverter))]
	public TradeSide TradeSide { get; set; }

	[JsonPropertyName("orderType")]
	[JsonConverter(typeof(JsonStringEnumConverter))]
	public RiskRewardOrderType OrderType { get; set; }

	[JsonPropertyName("profitType")]
	[JsonConverter(typeof(JsonStringEnumConverter))]
	public RiskRewardProfitType ProfitType { get; set; }

	[JsonPropertyName("size")]
	public decimal Size { get; set; }

	/// <summary>
	/// The amount the side named by CalculationMode is sized from; a new drawing starts at -1000
	/// (cash).
	/// </summary>
	[JsonPropertyName("profitValue")]
	public decimal ProfitValue { get; set; } = -1000;

	[JsonPropertyName("isFixedRatio")]
	public bool IsFixedRatio { get; set; }

	/// <summary>
	/// When the key is missing, deserialization keeps this initializer value of 1, just as it keeps
	/// -1000 for ProfitValue.
	/// </summary>
	[JsonPropertyName("ratioValue")]
	public decimal RatioValue { get; set; } = 1;

	/// <summary>
	/// These three values are nullable, so a missing key reads as null rather than false or 0.
	/// </summary>
	[JsonPropertyName("isMarketRange")]
	public bool? IsMarketRange { get; set; }

	[JsonPropertyName("marketRangeValue")]
	public decimal? MarketRangeValue { get; set; }

	[JsonPropertyName("limitRangeValue")]
	public decimal? LimitRangeValue { get; set; }

	[JsonPropertyName("magnet")]
	[JsonConverter(typeof(JsonStringEnumConverter))]
	public MagnetType? Magnet { get; set; }
}
