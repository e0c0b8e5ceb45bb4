using System.Text.Json.Serialization;

namespace Mobile.Domain.Chart.JsonObjects;

/// <summary>
/// Identity and state of a drawing: its id, the symbol it belongs to, and whether it is visible
/// or locked.
/// </summary>
public class DrawingDataJson
{
	[JsonPropertyName("drawingId")]
	public string? DrawingId { get; set; }

	[JsonPropertyName("symbolName")]
	public string? SymbolName { get; set; }

	[JsonPropertyName("visible")]
	public bool Visible { get; set; }

	[JsonPropertyName("locked")]
	public bool Locked { get; set; }
}
