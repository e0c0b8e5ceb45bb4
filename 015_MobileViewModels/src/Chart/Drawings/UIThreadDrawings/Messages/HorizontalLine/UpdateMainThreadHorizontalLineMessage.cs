/*
 * Immutable record carrying a horizontal line's id and nullable price for a main-thread points
 * update.
 */
using Mobile.Domain.Drawings;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.Messages.HorizontalLine;

public sealed record UpdateMainThreadHorizontalLineMessage(string DrawingId, double? Price) : IUpdateMainThreadDrawingPointsMessage
{
	/// <summary>
	/// Fixed per type, not set by constructor.
	/// </summary>
	public UIThreadDrawingType DrawingType => UIThreadDrawingType.HorizontalLine;
}
