/*
 * Carries a triangle drawing's id and its three corner points as a UI-thread points update.
 */
using Mobile.Domain.Drawings;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.Messages.Triangle;

public sealed record UpdateUIThreadTrianglePointsMessage(string DrawingId, IPoint PointA, IPoint PointB, IPoint PointC) : IUpdateUIThreadDrawingPointsMessage;
