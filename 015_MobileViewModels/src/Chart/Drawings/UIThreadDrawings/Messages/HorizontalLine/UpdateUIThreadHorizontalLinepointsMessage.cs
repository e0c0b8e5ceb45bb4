/*
 * Record carrying a horizontal line's id and nullable price.
 */
namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.Messages.HorizontalLine;

public sealed record UpdateUIThreadHorizontalLinePointsMessage(string DrawingId, double? Price) : IUpdateUIThreadDrawingPointsMessage;
