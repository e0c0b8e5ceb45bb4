using System.Text.Json.Serialization;

namespace Mobile.Domain.Chart.JsonObjects;

/// <summary>
/// Parameters of Fibonacci retracement, expansion and fan.
/// </summary>
public class FibonacciDrawingParametersJson : CommonLineDrawingParametersJson
{
	/// <summary>
	/// Each level is labelled with its price.
	/// </summary>
	[JsonPropertyName("displayPrices")]
	public bool DisplayPrices { get; set; }
}
