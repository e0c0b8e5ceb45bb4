/*
 * Carries what is needed to create a triangle drawing: its id, the source drawing's id, three
 * corner points and a prototype flag.
 */
using Core.Tools.System;
using Mobile.Domain.Drawings;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.Messages.Triangle;

public sealed record CreateTriangleMessage(
    string DrawingId,
    string OriginalDrawingId,
    IPoint PointA,
    IPoint PointB,
    IPoint PointC,
    bool IsPrototype = false) : ICreateDrawingMessage
{
    /// <summary>
    /// Fixed to Triangle for every instance, whatever its data.
    /// </summary>
    public UIThreadDrawingType DrawingType => UIThreadDrawingType.Triangle;
}
