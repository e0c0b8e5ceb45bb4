/*
 * Immutable record carrying what is needed to create a horizontal line drawing; IsPrototype is
 * false unless passed.
 */
using Mobile.Domain.Drawings;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.Messages.HorizontalLine;

public sealed record CreateHorizontalLineMessage(string DrawingId, string OriginalDrawingId, double? Price, bool IsPrototype = false)
	: ICreateDrawingMessage
{
	/// <summary>
	/// Computed on each read, so always HorizontalLine.
	/// </summary>
	public UIThreadDrawingType DrawingType => UIThreadDrawingType.HorizontalLine;
}
