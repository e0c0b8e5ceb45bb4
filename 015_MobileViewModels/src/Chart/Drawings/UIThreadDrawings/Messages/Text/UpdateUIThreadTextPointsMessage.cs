/*
 * Positional record carrying a text drawing's id, top-left point, and width and height in dp for a
 * UI-thread points update.
 */
namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.Messages.Text;

public sealed record UpdateUIThreadTextPointsMessage(string DrawingId, Mobile.Domain.Drawings.IPoint TopLeftPoint, double WidthInDp, double HeightInDp) : Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.Messages.IUpdateUIThreadDrawingPointsMessage;
