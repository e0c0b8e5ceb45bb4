/*
 * Theme colours exchanged with the chart web view as JSON: each property maps to one camelCase
 * key, and each colour goes through WebViewArgbJsonConverter in both directions. Every colour is
 * an Argb?, so a theme can carry only some of them. Candle, bar and Heikin Ashi variants have
 * separate keys, so changing one chart style's colour never changes another's.
 */
using System.Text.Json.Serialization;
using Core.Tools.System;

namespace Mobile.Domain.Chart.Settings.Json;

/// <summary>
/// Chart colours of one theme, one property a ChartColorParameter member, named after it.
/// </summary>
public class WebViewChartThemeColorsJson
{
	/// <summary>
	/// The key is fixed by JsonPropertyName, so renaming the C# property leaves the JSON unchanged,
	/// while editing the string breaks the match with what the web view sends and reads.
	/// </summary>
	[JsonPropertyName("background")]
	[JsonConverter(typeof(WebViewArgbJsonConverter))]
	public Argb? Background { get; set; }

	[JsonPropertyName("foreground")]
	[JsonConverter(typeof(WebViewArgbJsonConverter))]
	public Argb? Foreground { get; set; }

	[JsonPropertyName("grid")]
	[JsonConverter(typeof(WebViewArgbJsonConverter))]
	public Argb? Grid { get; set; }

	[JsonPropertyName("periodSeparators")]
	[JsonConverter(typeof(WebViewArgbJsonConverter))]
	public Argb? PeriodSeparators { get; set; }

	[JsonPropertyName("tickVolume")]
	[JsonConverter(typeof(WebViewArgbJsonConverter))]
	public Argb? TickVolume { get; set; }

	/// <summary>
	/// Bull and bear candles each have separate outline and fill colours; the HeikinAshi keys below
	/// repeat these four for that chart style.
	/// </summary>
	[JsonPropertyName("bullOutline")]
	[JsonConverter(typeof(WebViewArgbJsonConverter))]
	public Argb? BullOutline { get; set; }

	[JsonPropertyName("bullFill")]
	[JsonConverter(typeof(WebViewArgbJsonConverter))]
	public Argb? BullFill { get; set; }

	[JsonPropertyName("bearOutline")]
	[JsonConverter(typeof(WebViewArgbJsonConverter))]
	public Argb? BearOutline { get; set; }

	[JsonPropertyName("bearFill")]
	[JsonConverter(typeof(WebViewArgbJsonConverter))]
	public Argb? BearFill { get; set; }

	[JsonPropertyName("bullOutlineHeikinAshi")]
	[JsonConverter(typeof(WebViewArgbJsonConverter))]
	public Argb? BullOutlineHeikinAshi { get; set; }

	[JsonPropertyName("bullFillHeikinAshi")]
	[JsonConverter(typeof(WebViewArgbJsonConverter))]
	public Argb? BullFillHeikinAshi { get; set; }

	[JsonPropertyName("bearOutlineHeikinAshi")]
	[JsonConverter(typeof(WebViewArgbJsonConverter))]
	public Argb? BearOutlineHeikinAshi { get; set; }

	[JsonPropertyName("bearFillHeikinAshi")]
	[JsonConverter(typeof(WebViewArgbJsonConverter))]
	public Argb? BearFillHeikinAshi { get; set; }

	/// <summary>
	/// Bid and ask have distinct dot and line colours; AskPriceLine and BidPriceLine further down
	/// are separate keys again.
	/// </summary>
	[JsonPropertyName("bidDot")]
	[JsonConverter(typeof(WebViewArgbJsonConverter))]
	public Argb? BidDot { get; set; }

	[JsonPropertyName("askDot")]
	[JsonConverter(typeof(WebViewArgbJsonConverter))]
	public Argb? AskDot { get; set; }

	[JsonPropertyName("bidLine")]
	[JsonConverter(typeof(WebViewArgbJsonConverter))]
	public Argb? BidLine { get; set; }

	[JsonPropertyName("askLine")]
	[JsonConverter(typeof(WebViewArgbJsonConverter))]
	public Argb? AskLine { get; set; }

	/// <summary>
	/// Area chart colours come in two sets: a single line and fill here, and bid and ask line and
	/// fill pairs at the end of the class.
	/// </summary>
	[JsonPropertyName("areaChartLine")]
	[JsonConverter(typeof(WebViewArgbJsonConverter))]
	public Argb? AreaChartLine { get; set; }

	[JsonPropertyName("areaChartFill")]
	[JsonConverter(typeof(WebViewArgbJsonConverter))]
	public Argb? AreaChartFill { get; set; }

	[JsonPropertyName("askPriceLine")]
	[JsonConverter(typeof(WebViewArgbJsonConverter))]
	public Argb? AskPriceLine { get; set; }

	[JsonPropertyName("bidPriceLine")]
	[JsonConverter(typeof(WebViewArgbJsonConverter))]
	public Argb? BidPriceLine { get; set; }

	/// <summary>
	/// Buy and sell direction colours are independent of the bull and bear candle colours.
	/// </summary>
	[JsonPropertyName("buyDirection")]
	[JsonConverter(typeof(WebViewArgbJsonConverter))]
	public Argb? BuyDirection { get; set; }

	[JsonPropertyName("sellDirection")]
	[JsonConverter(typeof(WebViewArgbJsonConverter))]
	public Argb? SellDirection { get; set; }

	/// <summary>
	/// Bar chart colours for bear and bull, each with its own Heikin Ashi variant.
	/// </summary>
	[JsonPropertyName("bearBarChart")]
	[JsonConverter(typeof(WebViewArgbJsonConverter))]
	public Argb? BearBarChart { get; set; }

	[JsonPropertyName("bearBarChartHeikinAshi")]
	[JsonConverter(typeof(WebViewArgbJsonConverter))]
	public Argb? BearBarChartHeikinAshi { get; set; }

	[JsonPropertyName("bullBarChart")]
	[JsonConverter(typeof(WebViewArgbJsonConverter))]
	public Argb? BullBarChart { get; set; }

	[JsonPropertyName("bullBarChartHeikinAshi")]
	[JsonConverter(typeof(WebViewArgbJsonConverter))]
	public Argb? BullBarChartHeikinAshi { get; set; }

	[JsonPropertyName("areaChartBidLine")]
	[JsonConverter(typeof(WebViewArgbJsonConverter))]
	public Argb? AreaChartBidLine { get; set; }

	[JsonPropertyName("areaChartBidFill")]
	[JsonConverter(typeof(WebViewArgbJsonConverter))]
	public Argb? AreaChartBidFill { get; set; }

	[JsonPropertyName("areaChartAskLine")]
	[JsonConverter(typeof(WebViewArgbJsonConverter))]
	public Argb? AreaChartAskLine { get; set; }

	[JsonPropertyName("areaChartAskFill")]
	[JsonConverter(typeof(WebViewArgbJsonConverter))]
	public Argb? AreaChartAskFill { get; set; }
}
